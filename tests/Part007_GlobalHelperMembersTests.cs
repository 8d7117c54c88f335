using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Xunit;

namespace Store.Tests
{
    // The service (010) and the window (011) reach the middleware database and its settings
    // through 007's GlobalHelper and 008's MiddleWareArgs under their own names.
    [Collection("Part007_GlobalHelper")]
    public class Part007_GlobalHelperMembersTests
    {
        // Code that reaches GlobalHelper._Global through 007's class (the service's pay and SMS
        // helpers) must see the helper the program made last, as the service's own _Global does.
        [Fact]
        public void The_last_helper_made_is_the_one_reached_through_GlobalHelper_Global()
        {
            bool state = true;
            var msg = new Message();
            var first = new GlobalHelper("Store.Tests", ref state, ref msg);
            var second = new GlobalHelper("Store.Tests", ref state, ref msg);

            Assert.False(state);
            Assert.Same(second, GlobalHelper._Global);
            Assert.NotSame(first, GlobalHelper._Global);
        }

        // UpdateDataBase waits and logs when OpenMachine says the database does not answer.
        [Fact]
        public void OpenMachine_is_false_when_no_database_answers()
        {
            bool state = true;
            var msg = new Message();
            var helper = new GlobalHelper("Store.Tests", ref state, ref msg);

            Assert.False(helper.OpenMachine("Data Source=127.0.0.1,1;Initial Catalog=store;User Id=sa;Password=x;Connect Timeout=2;Pooling=false"));
        }
    }

    public class Part008_MiddleWareArgsMembersTests
    {
        // The card queries open GetPosMainCon: it names the server, database and login of the
        // settings, whichever name (the form's or the service's) set them.
        [Fact]
        public void Pos_connection_is_built_from_the_settings()
        {
            var args = new MiddleWareArgs { DatabaseServers = "127.0.0.1,1433", DBName = "store", Database_Uid = "pos", Database_Pwd = "secret" };

            var cs = new SqlConnectionStringBuilder(args.GetPosMainCon().ConnectionString);

            Assert.Equal(("127.0.0.1,1433", "store", "pos", "secret"), (cs.DataSource, cs.InitialCatalog, cs.UserID, cs.Password));
        }

        // The service answers its callers with a reply's JSON text (W82NewRetMsg.ToJson).
        [Fact]
        public void A_reply_is_written_back_as_its_json_fields()
        {
            var reply = new W82NewRetMsg { State = true, Message = "ok", RetValue = "12.50" };

            Assert.Equal("{\"Message\":\"ok\",\"State\":true,\"RetValue\":\"12.50\"}", reply.ToJson());
        }
    }
}
