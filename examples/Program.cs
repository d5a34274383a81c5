/*
 * Runs a short demonstration of each library in a single pass, against the database and local
 * sockets, and prints each result to the console. A timestamp tag keeps each run's logins and
 * serials distinct. The user found in the first step owns the order built in the second. That
 * order's batch feeds both the CSV and the start request, and the same request is later sent over
 * TCP. The printer and network steps poll for at most five seconds each, so a slow peer leaves
 * their results empty.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Jalrirel.Common.Network;
using Jalrirel.Common.Network.TcpIp;
using PrinterStub;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Services;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;
using Solrifen.Fns.Protocol.Document;
using Solrifen.Fns.Protocol.DocumentResponse;
using Solrifen.Fns.Protocol.Logic;
using Solrifen.Protocol.Request;
using Solrifen.Protocol.Response;
using Solrifen.ZPL.Protocol;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;

namespace Examples
{
    /// <summary>
    /// One short example of each library's main call. Run it after start.sh: the data layer's
    /// examples use the MariaDB that it starts (database solrifen_example, see App.config).
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// A connection string named in the config file; every unit of work below opens its own
        /// context with it.
        /// </summary>
        private const string Db = "name=SolrifenContext";

        private static void Main()
        {
            // It writes no byte-order mark, so the Cyrillic role name and the CSV print as plain
            // text.
            Console.OutputEncoding = new UTF8Encoding(false);
            // This must come before the first EFUnitOfWork, because Entity Framework applies the
            // initializer when a context of this type first reaches the database.
            Database.SetInitializer(new DbInitializer());
            // Logins and serials must be unique, so each run uses its own.
            var tag = DateTime.Now.ToString("yyyyMMddHHmmss");

            // Solrifen.BLL and Solrifen.DAL: a role through the unit of work, a user through UserService, the login validated.
            var role = new role { role_name = "Оператор" };
            int userId;
            using (var uow = new EFUnitOfWork(Db))
            {
                uow.Roles.Create(role);
                uow.Save();
            }
            using (var users = new UserService(new EFUnitOfWork(Db)))
            {
                users.CreateUser(new UserDTO { login = "user" + tag, password = "secret", role_id = role.role_id, active = true, last_name = "Example" });
                // The id is looked up by the run's unique login, and it becomes the owner of the
                // order and batch below.
                userId = users.GetUserByLogin("user" + tag).user_id;
                Console.WriteLine("Solrifen.BLL and Solrifen.DAL: role {0}, user {1}; login with the right password: {2}, with a wrong one: {3}",
                    role.role_id, userId, users.ValidateUser("user" + tag, "secret"), users.ValidateUser("user" + tag, "wrong"));
            }

            // StatisticCollector: a batch (it shares its order's id) with a pallet, a case, a wrapper and three packs, as CSV.
            BatchDTO batch;
            using (var uow = new EFUnitOfWork(Db))
            {
                // The order's id is reused as batch_id and production_id of every record below;
                // .Value throws InvalidOperationException if Create gave no id.
                var id = new ProductionService(uow).Create(new ProductionDTO { user_id = userId, create_date = DateTime.Now, product_gtin = "04600000000001", product_name = "Example", sn_amount = 3 });
                var batches = new BatchService(uow);
                batches.Create(new BatchDTO { batch_id = id.Value, batch_serial = "B" + tag, user_id = userId, create_date = DateTime.Now });
                // Each Create's result becomes the next level's parent_id: the pallet holds one
                // case, the case one wrapper and the wrapper three packs, matching each
                // child_amount.
                var pallet = new PalletService(uow).Create(new PalletDTO { serial = "P" + tag, batch_id = id.Value, production_id = id.Value, child_amount = 1, create_date = DateTime.Now });
                var box = new CaseService(uow).Create(new CaseDTO { serial = "C" + tag, batch_id = id.Value, production_id = id.Value, parent_id = pallet, child_type = 1, child_amount = 1, create_date = DateTime.Now });
                var wrapper = new WrapperService(uow).Create(new WrapperDTO { serial = "W" + tag, batch_id = id.Value, production_id = id.Value, parent_id = box, child_amount = 3, create_date = DateTime.Now });
                var packs = new SnService(uow);
                // Pack serials end in 1, 2 and 3; the first one, "S" + tag + 1, is the sign used
                // in the document and reply below.
                for (var i = 1; i <= 3; i++)
                    packs.Create(new SnDTO { serial = "S" + tag + i, batch_id = id.Value, parent_id = wrapper, date = DateTime.Now });
                // The batch is read back inside the same unit of work, before it is disposed; the
                // CSV step then uses only this DTO.
                batch = (BatchDTO)batches.Get(id);
            }
            // The collector's bytes are decoded as code page 1251 so that the first eight lines
            // can be printed.
            var csv = Encoding.GetEncoding(1251).GetString(StatisticCollector.StatisticCollector.Instance.CollectToCsv(batch));
            Console.WriteLine("StatisticCollector: the batch's CSV begins\n" + string.Join("\n", csv.Split('\n').Take(8)));

            // Solrifen.Fns.Protocol: the XML of a 311 document, and a reply parsed back to its type.
            var document = new Fns311RegisterEndPackingDocument { subject_id = "1", operation_date = DateTime.Now, order_type = 1, series_number = "B" + tag, expiration_date = DateTime.Today.AddYears(2), gtin = "04600000000001", tnved_code = "3004", signs = { "S" + tag + 1 } };
            // This is a partial reply carrying one error for the first pack; it is serialized and
            // parsed back, so the parsed object's type shows which response class the parser
            // picked.
            var reply = new Fns200PartialDocumentResponse { Operation = "register_end_packing", AcceptTime = DateTime.Now, Errors = { new FnsError("4", "Not found", "S" + tag + 1) } };
            var parsed = FnsDocumentResponseParser.Parse(reply.ToString());
            Console.WriteLine("Solrifen.Fns.Protocol: {0}\n     reply parsed as {1}, result {2}", document, parsed.GetType().Name, parsed.OperationResult);

            // Solrifen.Protocol: a request written to XML and read back; a response read from its XML.
            var request = new StartProductionRequest { ProductionId = batch.batch_id };
            // The cast holds only if the parser rebuilds the same request type; any other type
            // throws InvalidCastException.
            var readBack = (StartProductionRequest)RequestParser.Parse(request.ToString());
            var response = ResponseParser.Parse(new StartProductionResponse("1") { Result = true, Description = "started" }.ToString());
            Console.WriteLine("Solrifen.Protocol: {0}\n     read back as {1} of order {2}; response read as {3}", request, readBack.GetName(), readBack.ProductionId, response.GetName());

            // Solrifen.ZPL.Protocol: a label printed to the printer stand-in, and what it received.
            var label = LabelData.Create(@"{""label"":{""id"":1,""name"":""Pack"",""labelPD"":203,""labelSizeX"":60,""labelSizeY"":40},""items"":[
                {""type"":""datamatrix"",""left"":20,""top"":20,""useValue"":true,""textValue"":""0"",""text"":"""",""rotate"":0,""barcodeType"":""datamatrix"",""size"":5}]}");
            using (var printer = new ZplPrinter())
            {
                var printed = Printer.Print("127.0.0.1", printer.Port, label, new CustomData { [CustomValue.GTIN] = "04600000000001" });
                // The loop waits up to five seconds for exactly two received messages, then prints
                // the last one; on timeout LastOrDefault may give null.
                SpinWait.SpinUntil(() => printer.Received.Count == 2, 5000);
                Console.WriteLine("Solrifen.ZPL.Protocol: printed {0}; the printer received {1}", printed, printer.Received.LastOrDefault());
            }

            // Jalrirel.Common.Network: the server on a free port of 127.0.0.1, one request from a client and its answer.
            var free = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, and the listener is stopped at once so that
            // the Server can bind that port.
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var server = new Server("127.0.0.1", port);
            server.Connect();
            TcpClient client = null;
            // The connect is retried until the server accepts or five seconds pass; on timeout,
            // client stays null and GetStream throws.
            SpinWait.SpinUntil(() => { try { client = new TcpClient("127.0.0.1", port); return true; } catch (SocketException) { return false; } }, 5000);
            var stream = client.GetStream();
            var bytes = Utilities.StringToBytes(request.ToString());
            stream.Write(bytes, 0, bytes.Length);
            byte[] received = null;
            // GetRequest is polled until it returns bytes; after five seconds, received may still
            // be null.
            SpinWait.SpinUntil(() => (received = server.GetRequest()) != null, 5000);
            // The answer is built by parsing the received text back into a request and asking that
            // request for its response.
            server.SendResponse(Utilities.StringToBytes(RequestParser.Parse(Utilities.BytesToString(received)).GetResponse().ToString()));
            var buffer = new byte[4096];
            // A single Read of up to 4096 bytes is made, and Take keeps only the bytes actually
            // read, so a longer answer would show only its first part.
            Console.WriteLine("Jalrirel.Common.Network: the server on port {0} got {1}\n     the client got {2}", port, Utilities.BytesToString(received), Utilities.BytesToString(buffer.Take(stream.Read(buffer, 0, buffer.Length)).ToArray()));
            client.Close();
            server.Disconnect();
        }
    }
}
