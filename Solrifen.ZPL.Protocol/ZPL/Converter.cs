/*
 * Assembles complete ZPL jobs from ZPLCommands pieces, wrapping each job in ^XA ... ^XZ with line
 * breaks between the parts. The directory, delete and flash methods each build one format.
 * PrintLabelCommand builds two formats in a row, one fixing print settings and one holding the
 * label, and Printer sends the resulting text as it stands.
 */
using System.Text;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;
using Solrifen.ZPL.Protocol.ZPL;
namespace Solrifen.ZPL.Protocol.ZPL
{
    internal class Converter
    {
        public static string InitializingFlashMemory(DeviceToInitialize device)
        {
            var sb = new StringBuilder();
            sb.AppendLine(ZPLCommands.StartFormat);
            sb.AppendLine();
            sb.Append(ZPLCommands.InitializeFlashMemory(device));
            sb.AppendLine();
            sb.AppendLine(ZPLCommands.EndFormat);
            return sb.ToString();
        }

        public static string DirectoryListCommand(FileLocation location, string name = "*", string extension = "*")
        {
            var sb = new StringBuilder();
            sb.AppendLine(ZPLCommands.StartFormat);
            sb.AppendLine();
            sb.Append(ZPLCommands.HostDirectoryList(location, name, extension));
            sb.AppendLine();
            sb.AppendLine(ZPLCommands.EndFormat);
            return sb.ToString();
        }

        public static string RemoveObject(FileLocation location, string name, string extension)
        {
            var sb = new StringBuilder();
            sb.AppendLine(ZPLCommands.StartFormat);
            sb.AppendLine();
            sb.Append(ZPLCommands.ObjectDelete(location, name, extension));
            sb.AppendLine();
            sb.AppendLine(ZPLCommands.EndFormat);
            return sb.ToString();
        }

        /// <summary>
        /// The settings format comes first, so darkness 0, normal orientation, no mirroring and map
        /// clear are in place before the label format. The label format sets home to 0,0 and ^JMA,
        /// then appends each item's own command in template.Items order, passing the optional data,
        /// which may be null, to every item.
        /// </summary>
        public static string PrintLabelCommand(LabelData template, CustomData data = null)
        {
            var sb = new StringBuilder();

            sb.AppendLine(ZPLCommands.StartFormat);
            sb.AppendLine();
            sb.Append(ZPLCommands.MediaDarkness(0));
            sb.Append(ZPLCommands.PrintOrientation(Orientation.N));
            sb.Append(ZPLCommands.PrintingMirrorImageOfLabel(YesNo.N));
            sb.Append(ZPLCommands.MapClear(YesNo.Y));
            sb.AppendLine();
            sb.AppendLine(ZPLCommands.EndFormat);

            sb.AppendLine(ZPLCommands.StartFormat);
            sb.AppendLine();
            sb.AppendLine(ZPLCommands.LabelHome(0, 0));
            sb.AppendLine();
            sb.Append(ZPLCommands.SetDotsPerMillimeter("A"));
            sb.AppendLine(ZPLCommands.FieldSeparator);

            foreach (var item in template.Items)
            {
                sb.AppendLine();
                sb.Append(item.ToZPLCommand(data));
            }

            sb.AppendLine();
            sb.AppendLine(ZPLCommands.EndFormat);
            return sb.ToString();
        }
    }
}
