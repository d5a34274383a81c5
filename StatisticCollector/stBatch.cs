/*
 * Root node of an export: holds the batch's own fields and runs both writers over the tree. Each
 * export first clears the shared column list and refills it from the descendants only. It then
 * writes the batch fields as "name:value" cells in a header row, a second header naming the child
 * columns from column 6, and every child row by row. The worksheet writer also resets the shared
 * row counter at the end, so the next export starts at the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using OfficeOpenXml;

namespace StatisticCollector
{
    /// <summary>
    /// Внутреннее представление серии
    /// </summary>
    class stBatch : AstBox
    {
        /// <summary>
        /// Id and BatchId both hold batch_id, which the collector compares with the batch_id of
        /// items without a parent.
        /// </summary>
        public stBatch(BatchDTO b)
        {
            Creator = b.user_name;
            Id = b.batch_id;
            BatchId = b.batch_id;
            Collection = new List<ICollectible>();
            BatchSerial = b.batch_serial;
            CreateDate = b.create_date;
            BatchStatus = Solrifen.BLL.Logic.BatchStatus.Description((int)b.batch_status);
            ProductName = b.product_name;
        }

        /// <summary>
        /// Серийный номер серии
        /// </summary>
        public string BatchSerial { get; set; }
        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Статус серии в виде строки
        /// </summary>
        public string BatchStatus { get; set; }
        /// <summary>
        /// Человекочитаемый ключ создателя
        /// </summary>
        public string Creator { get; set; }
        /// <summary>
        /// Наименование продукта серии
        /// </summary>
        public string ProductName { get; set; }
        public override string GetName()
        {
            return "Серия";
        }
        /// <summary>
        /// Метод представления черты .csv
        /// </summary>
        public override string ToCsv()
        {
            // Each export collects its own columns, so a batch with other kinds of packages
            // than the last one exported gets their columns too.
            _attributes.Clear();
            CollectAttributes();
            StringBuilder ret = new StringBuilder();
            ret.Append(commas);
            // Every public property except the four bookkeeping ones goes into the header,
            // including any added later.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (
                    pi.Name != "Collection"
                    && pi.Name != "Id"
                    && pi.Name != "Nesting"
                    && pi.Name != "BatchId"
                )
                {
                    string val = pi.GetValue(this)?.ToString() ?? "";
                    if (_terms.ContainsKey(val))
                    {
                        val = _terms[val];
                    }
                    // Doubles quotes in the current value before it is appended.
                    val = val.Replace("\"", "\"\"");
                    // A value with a semicolon or a quote is written with its label inside quotes,
                    // so ProductName A;B gives "<label>:A;B";. Unlike child rows, values with
                    // digits are not wrapped as ="…".
                    if (val.Contains(';') || val.Contains('"'))
                    {
                        ret.Append('"');
                        // The label is read with the indexer, so a new public property on this
                        // class needs a _terms entry, or ToCsv throws KeyNotFoundException.
                        ret.Append(_terms[pi.Name]);
                        ret.Append(':');
                        ret.Append(val);
                        ret.Append('"');
                        ret.Append(';');

                    }
                    else
                    {

                        ret.Append(_terms[pi.Name]);
                        ret.Append(':');
                        ret.Append(val);
                        ret.Append(';');
                    }
                }
            }
            ret.AppendLine();
            // The second line puts Вложения in column 2 and the translated column names from
            // column 6 on, matching where AstBox.ToCsv puts child names and values.
            StringBuilder att = new StringBuilder();
            att.Append(";");
            att.Append("Вложения");
            att.Append(";;;;");
            foreach (string att_value in _attributes)
            {
                att.Append(_terms.ContainsKey(att_value) ? _terms[att_value] : att_value);
                att.Append(';');
            }
            att.AppendLine();
            ret.Append(att);
            if (Collection != null)
                foreach (ICollectible ch in Collection)
                {
                    // With the batch's empty prefix, children get ";" and their names land in
                    // column 2.
                    ret.Append(ch.ToCsv(commas + ";"));
                    ret.AppendLine();
                }
            return ret.ToString();
        }
        /// <summary>
        /// Метод получения документа .xlsx
        /// </summary>
        public override void ToXls(ExcelWorksheet worksheet)
        {
            // Each export collects its own columns, so a batch with other kinds of packages
            // than the last one exported gets their columns too.
            _attributes.Clear();
            CollectAttributes();
            int rui = 0;
            // Writes each "label:value" pair in its own cell along the header row; unlike the CSV
            // writer, a name with no _terms entry keeps its property name.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (
                    pi.Name != "Collection"
                    && pi.Name != "Id"
                    && pi.Name != "Nesting"
                    && pi.Name != "BatchId"
                )
                {
                    StringBuilder termedProperty = new StringBuilder();
                    string name = pi.Name;
                    if (_terms.Keys.Contains(name))
                    {
                        name = _terms[name];
                    }
                    termedProperty.Append(name);
                    termedProperty.Append(':');
                    string val = pi.GetValue(this)?.ToString() ?? "";
                    if (_terms.Keys.Contains(val))
                    {
                        val = _terms[val];
                    }
                    termedProperty.Append(val);
                    worksheet.Cells[_xlRow + 1, rui + 1].Value = termedProperty.ToString();
                    rui++;
                }
            }
            // Leaves one empty row under the header: starting at 0, the header is row 1, the
            // column header row 3 and the first child row 4.
            _xlRow += 2;
            worksheet.Cells[_xlRow + 1, 2].Value = "Вложения";
            for (int i = 0; i < _attributes.Count; i++)
            {
                string pVal = _attributes[i];
                if (_terms.Keys.Contains(pVal))
                {
                    pVal = _terms[pVal];
                }
                worksheet.Cells[_xlRow + 1, i + 6].Value = pVal;
            }

            // Direct children are depth 1, which puts their names in column 2.
            foreach (ICollectible ch in Collection)
            {
                _xlRow++;
                ch.Nesting = 1;
                ch.ToXls(worksheet);
            }
            _xlRow = 0;
        }

        /// <summary>
        /// Skips the batch's own properties, so the columns come only from the descendants; the
        /// batch fields go into the header row instead.
        /// </summary>
        public override void CollectAttributes()
        {
            foreach (ICollectible ch in Collection)
            {
                ch.CollectAttributes();
            }
        }
    }
}
