/*
 * Models one node of a batch's packaging tree and writes it and its nested nodes out, one row
 * each, as semicolon-separated text or as worksheet cells. Column names are gathered by reflection
 * from the runtime types of every node into a static list, so a property name shared by several
 * node types fills one column. Both writers translate names and values through a fixed dictionary.
 * The batch node fills the column list before any child is written, and the worksheet writer uses
 * a static row counter that a parent advances before each child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Solrifen.BLL.DTO;
using OfficeOpenXml;

namespace StatisticCollector
{
    /// <summary>
    /// Абсракция для описания элементов агрегации
    /// </summary>
    abstract class AstBox : ICollectible
    {
        /// <summary>
        /// Shared by every node and every export: stBatch.ToXls resets it to zero when done, and
        /// StatisticCollector writes one export at a time.
        /// </summary>
        protected static int _xlRow = 0;

        /// <summary>
        /// Depth below the batch, set by the parent during ToXls; the node's name goes in column
        /// Nesting + 1.
        /// </summary>
        public int Nesting { get; set; }

        // Вложения в настоящую производственную сущность
        public List<ICollectible> Collection { get; set; }

        public int Id { get; set; }

        public int BatchId { get; protected set; }

        public virtual string GetName()
        {
            return "Упаковка";
        }
        /// <summary>
        /// Appends each public property name of the runtime type that the shared list lacks, except
        /// the four bookkeeping ones, then recurses. The list ends up as the union over the whole
        /// subtree, in order of first discovery.
        /// </summary>
        public virtual void CollectAttributes()
        {
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (pi.Name != "Collection" && pi.Name != "Id" && pi.Name != "Nesting"
                    && pi.Name != "BatchId"
                    && !_attributes.Contains(pi.Name))
                {
                    _attributes.Add(pi.Name);
                }
            }
            // Pack nodes hide Collection with a property whose setter discards the value, so their
            // base Collection stays null and the recursion ends with them.
            if (Collection == null) return;
            foreach (ICollectible ch in Collection)
                ch.CollectAttributes();
        }

        /// <summary>
        /// Leading semicolons for this row, one per level, set through ToCsv(string) from the
        /// parent's prefix.
        /// </summary>
        protected string commas = "";
        /// <summary>
        /// Translates property names for headers, and whole value strings such as True to Да or
        /// status keys; a string with no entry is written unchanged.
        /// </summary>
        protected Dictionary<string, string> _terms = new Dictionary<string, string>(){
            { "BatchSerial", "Серий номер серии" },
            { "PalletSerial", "Серийный номер паллеты" },
            { "CaseSerial", "Серийный номер гофрокороба" },
            { "WrapperSerial", "Серийный номер бандероли" },
            { "SnSerial", "Серийный номер упаковки" },

            { "Size", "Вместимость" },
            { "PalletStatus", "Статус паллеты" },
            { "CaseStatus", "Статус гофрокороба" },
            { "WrapperStatus", "Статус бандероли" },
            { "BatchStatus", "Статус серии" },
            { "SnStatus", "Статус упаковки" },
            { "Requested", "Запрошен" },

            { "CreateDate", "Дата производства" },
            { "RejectDate", "Дата отказа" },
            { "RetreiveDate", "Дата извлечения" },
            { "RetreivePurpose", "Причина извлечения" },
            { "ProductShelfDate", "Дата отгрузки" },
            { "DeliveryDate", "Дата доставки" },
            { "TransferDate", "Дата перевозки" },
            { "ProdDate", "Дата выпуска" },
            { "InstoreDate", "Дата отгрузки на склад" },

            { "InStore", "На складе" },
            { "Shipped", "Отгружен" },
            { "Unpacked", "Распакован" },
            { "False", "Нет" },
            { "True", "Да" },

            { "Generation", "Генерация" },
            { "New", "Новый" },
            { "Done", "Произведена" },
            { "Delivered", "Отгружена" },
            { "InProgress", "В производстве" },
            { "Enqueued", "В очереди" },
            { "Finished", "Завершена" },
            { "Interrupted", "Прервано" },
            { "Preparation", "Подготовка" },
            { "Aggregation", "Агрегация" },
            { "NOK", "Брак" },
            { "OK", "Отпечатан" },
            { "Fetched", "Извлечен" },
            { "Unassigned", "Не использован" },
            { "Retrieved", "Извлечена" },
            { "ControlSample", "Образец" },
            { "Status", "Статус" },
            { "Serial", "Серийный номер" },
            { "Creator", "Произвел" },
            { "ProductName", "Наименование" }
        };

        public virtual string ToCsv()
        {
            // An empty column list means no batch export filled it, so this node collects its own
            // subtree's columns.
            if (_attributes.Count == 0)
            {
                CollectAttributes();
            }
            StringBuilder ret = new StringBuilder();
            ret.Append(commas);
            ret.Append(GetName());
            // Pads so attributes always start in column 6: with prefix ";" the name is in column 2
            // and is followed by four semicolons, and with ";;;;" it is in column 5 and is
            // followed by one.
            ret.Append(';', 5 - commas.Length);
            foreach (string pName in _attributes)
            {
                PropertyInfo propertyInfo = GetType().GetProperty(pName);
                // A column this type lacks has no property, so the cell stays empty but its
                // semicolon is still written to keep later columns aligned.
                if (propertyInfo != default(PropertyInfo))
                {
                    string val = propertyInfo.GetValue(this)?.ToString() ?? "";
                    if (_terms.ContainsKey(val))
                    {
                        val = _terms[val];
                    }
                    // A value with a digit is written as ="…" so a spreadsheet takes it as text,
                    // and one with a semicolon is quoted: Size 20 gives ="20", and A;B gives
                    // "A;B".
                    if (val.Contains(';') || Regex.IsMatch(val, "[0-9]+"))
                    {
                        if (Regex.IsMatch(val, "[0-9]+"))
                            ret.Append("=");
                        ret.Append('"');
                        ret.Append(val);
                        ret.Append('"');
                    }
                    else ret.Append(val);
                }
                ret.Append(';');
            }
            if (Collection == null) return ret.ToString();
            foreach (ICollectible ch in Collection)
            {
                ret.AppendLine();
                ret.Append(ch.ToCsv(commas + ";"));
            }
            return ret.ToString();
        }

        /// <summary>
        /// Writes this node's name and cells on row _xlRow + 1, then each child after advancing
        /// _xlRow. It does not collect columns, so it relies on the list the batch filled.
        /// </summary>
        public virtual void ToXls(ExcelWorksheet worksheet)
        {
            worksheet.Cells[_xlRow+1, Nesting + 1].Value = GetName().Replace(";", "");
            for (int i = 0; i < _attributes.Count; i++)
            {
                PropertyInfo propertyInfo = GetType().GetProperty(_attributes[i]);
                if (propertyInfo != default(PropertyInfo))
                {
                    string val = propertyInfo.GetValue(this)?.ToString() ?? "";
                    if(_terms.Keys.Contains(val))
                    {
                        val = _terms[val];
                    }
                    // Names sit in columns 2 to 5 for depths 1 to 4, so attribute i goes in column
                    // i + 6, under the header the batch writes at the same offset.
                    worksheet.Cells[_xlRow + 1, i + 6].Value = val;
                }
            }
            // Only a leaf directly under the batch moves the counter on by itself; a deeper leaf
            // leaves that to its parent's loop.
            if (Collection == null){
                if(Nesting == 1)
                    _xlRow++;
                return;
            }
            // Each child is given its depth and the next row before it writes, so a parent's row
            // is followed at once by its whole subtree.
            foreach (ICollectible ch in Collection)
            {
                ch.Nesting = Nesting + 1;
                _xlRow++;
                ch.ToXls(worksheet);
            }
        }

        /// <summary>
        /// Stores the prefix on the node and calls the virtual ToCsv, so the override of the
        /// runtime type runs.
        /// </summary>
        public string ToCsv(string predicate)
        {
            commas = predicate;
            return ToCsv();
        }

        /// <summary>
        /// Static and shared by every node: stBatch fills it afresh at the start of each export, and
        /// StatisticCollector writes one export at a time.
        /// </summary>
        protected static List<string> _attributes = new List<string>();
    }
}
