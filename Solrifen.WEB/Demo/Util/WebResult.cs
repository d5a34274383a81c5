using System;
using System.Web;

namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Result of a web action, returned to the client.
    /// </summary>
    public class WebResult
    {
        //Выполнилось ли действие
        public Boolean Result { get; set; }
        //Описание ошибки если выполнилось с ошибкой
        public String Description { get; set; }
        //Ид объекта созданного/изменённого объекта
        public Int32 Id { get; set; }
        //Объект созданного/изменённого объекта
        public Object Item { get; set; }
    }
}
