namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// File sent to the tax reporting service, tied to a parent document by fns_document_id; status
    /// codes are listed on status.
    /// </summary>
    public class FnsFileDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the file.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// id eGais доумента, к которому этот файл привязан
        /// </summary>
        public int fns_document_id { get; set; }
        /// <summary>
        /// Имя файла
        /// </summary>
        public string file { get; set; }
        /// <summary>
        /// Статус файла 
        /// 1 (new) 2 (ready for upload) 4 (uploaded) 5 (send error) 
        /// 11 (processing) 12 (processing error) 13 (processed)
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// id-запроса ticket-а, полученный в процессе отправки файла, для дальнейшего запроса 
        /// статуса обработки документа
        /// </summary>
        public string request_id { get; set; }

        /// <summary>
        /// Document identifier kept as text, apart from the numeric parent reference
        /// fns_document_id.
        /// </summary>
        public string document_id { get; set; }

        /// <summary>
        /// Document type of the file as an integer code.
        /// </summary>
        public int doc_type { get; set; }
    }
}
