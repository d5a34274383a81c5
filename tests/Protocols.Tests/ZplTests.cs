/*
 * Drives Solrifen.ZPL.Protocol's Printer against a ZplPrinter on loopback. It checks that a label
 * built from JSON and the same label rebuilt from its base64 form send identical ZPL, that the
 * ~HQES error bits decide readiness and whether a label follows, and that a font can be uploaded,
 * listed and deleted. ZplPrinter records one entry per connection, so Received counts show how
 * many connections a call opened.
 */
using System;
using System.Linq;
using System.Threading;
using PrinterStub;
using Solrifen.ZPL.Protocol;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;
using Xunit;

public class ZplTests
{
    private const string Ip = "127.0.0.1";

    private const string Json = @"{""label"":{""id"":5,""name"":""Box"",""labelPD"":203,""labelSizeX"":100,""labelSizeY"":60},""items"":[
        {""type"":""text"",""left"":10,""top"":20,""useValue"":false,""textValue"":"""",""text"":""Box 1"",""size"":""12pt"",""rotate"":0,""font"":""Arial""},
        {""type"":""code128"",""left"":10,""top"":60,""useValue"":true,""textValue"":""0"",""text"":"""",""rotate"":90,""barcodeType"":""code128"",""barWidth"":2,""codeHeight"":50},
        {""type"":""datamatrix"",""left"":300,""top"":20,""useValue"":false,""textValue"":"""",""text"":""SN1"",""rotate"":0,""barcodeType"":""datamatrix"",""size"":5}]}";

    /// <summary>
    /// Field data goes as _-prefixed hex bytes after ^FH_; the Code 128 text is the GTIN from the
    /// CustomData, since that item has useValue set.
    /// </summary>
    private const string Zpl = "^XA\n\n^MD0^PON^PMN^MCY\n^XZ\n^XA\n\n^LH0,0\n\n^JMA^FS\n" +
        "\n^FX Print the item with text \"Box 1\"\n^FO10,20,0\n^CI28\n^A@N,16,16,E:SOLRIFENARI.TTF\n^FH_\n^FD_42_6F_78_20_31^FS\n" +
        "\n^FX Print the BarCode of type \"Code128\" with text \"0460123\"\n^FO10,60,0\n^BY2,3,10\n^BCR,50,Y,N,Y,U\n^FH_\n^FD_30_34_36_30_31_32_33^FS\n" +
        "\n^FX Print the BarCode of type \"DataMatrix\" with text \"SN1\"\n^FO300,20,0\n^BXN,5,200\n^FH_\n^FD_53_4E_31^FS\n" +
        "\n^XZ\n";

    [Fact]
    public void LabelFromJsonAndFromItsXmlPrintsItsZpl()
    {
        var label = LabelData.Create(Json);
        var copy = LabelData.CreateFromBase64(label.ToString());
        Assert.Equal(label.ToString(), copy.ToString());
        var data = new CustomData { [CustomValue.GTIN] = "0460123" };
        foreach (var l in new[] { label, copy })
            using (var printer = new ZplPrinter())
            {
                Assert.True(Printer.Print(Ip, printer.Port, l, data));
                // Print opens two connections, the status query and then the label, so the label
                // is the last of 2; the stub enqueues each after it closes, on its own thread,
                // hence the wait.
                Assert.True(SpinWait.SpinUntil(() => printer.Received.Count == 2, 5000));
                // Printer ends its lines with Environment.NewLine.
                Assert.Equal(Zpl.Replace("\n", Environment.NewLine), printer.Received.Last());
            }
    }

    /// <summary>
    /// 3 sets paper out and ribbon out together and expects the unknown-error line; 0xC sets bits
    /// the stub's list doesn't name and expects the status to be unreadable.
    /// </summary>
    [Theory]
    [InlineData(0u, true, "Принтер готов")]
    [InlineData(1u, false, "Ошибка: Бумага закончилась")]
    [InlineData(0x10u, false, "Ошибка: Перегрев печатающей головки")]
    [InlineData(0x10000u, false, "Принтер на паузе")]
    [InlineData(3u, false, "Ошибка: Неизвестная ошибка")]
    [InlineData(0xCu, false, "Unexpected response from printer, unable to get status")]
    public void StatusDecidesWhetherALabelIsSent(uint errors, bool ready, string first)
    {
        using (var printer = new ZplPrinter { Errors = errors })
        {
            Assert.Equal(ready, Printer.GetPrinterStatus(Ip, printer.Port, out var log));
            Assert.Equal(first, log[0]);
            Assert.Equal(ready, Printer.Print(Ip, printer.Port, new LabelData()));
            // GetPrinterStatus used one connection and Print adds a status query, plus the label
            // when ready: 1 + 1 + 1 = 3, or 2 when the label is held back.
            Assert.True(SpinWait.SpinUntil(() => printer.Received.Count == (ready ? 3 : 2), 5000));
            Assert.Equal(ready, printer.Received.Last().StartsWith("^XA"));
        }
    }

    [Fact]
    public void FontsAreUploadedFoundAndRemoved()
    {
        var font = new byte[] { 0, 1, 0xAB, 0xFF, 0x10 };
        using (var printer = new ZplPrinter())
        {
            Assert.False(Printer.IsFontExist(Ip, printer.Port, "Arial"));
            Assert.True(Printer.DownloadFont(Ip, printer.Port, "Arial", font));
            // Arial is stored under E:SOLRIFENARI.TTF, and its bytes, 0 and 0xFF included, come
            // through the hex transfer unchanged.
            Assert.Equal(font, printer.Files["E:SOLRIFENARI.TTF"]);
            Assert.True(Printer.IsFontExist(Ip, printer.Port, "Arial"));
            Assert.False(Printer.IsFontExist(Ip, printer.Port, "Times New Roman"));
            Assert.True(Printer.RemoveFont(Ip, printer.Port, "Arial"));
            Assert.False(Printer.IsFontExist(Ip, printer.Port, "Arial"));
        }
    }
}
