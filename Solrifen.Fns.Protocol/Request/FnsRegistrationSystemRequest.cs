namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRegistrationSystemRequest : FnsBasicRequest
    {
        /// <summary>
        /// Registers the accounting system by identifier and name.
        /// </summary>
        public override string Url => "registration/accounting_system";
        /// <summary>
        /// Идентификатор системы поставщика
        /// </summary>
        public string sys_id { get; set; }

        /// <summary>
        /// Наименование АС
        /// </summary>
        public string name { get; set; }
    }
}
