using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class SignInTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public SignInTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void WrongPasswordIsRefused_RightOneSignsIn()
        {
            Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = server.port };
            phCommSync pc = new phCommSync(conf, 1);
            using (FrmLogin login = new FrmLogin(conf, pc))
            {
                login.Show();
                Screens.Get<TextBox>(login, "tbName").Text = "admin";
                Screens.Get<TextBox>(login, "tbPass").Text = "wrong";
                Screens.Call(login, "btnValidate_Click");
                Assert.False(Screens.Get<Button>(login, "btnSave").Enabled);

                Screens.Get<TextBox>(login, "tbPass").Text = "1234";
                Screens.Call(login, "btnValidate_Click");
                Screens.Call(login, "btnSave_Click");
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            Assert.True(conf.loadConf(pc, false));
            Assert.Equal("admin", conf.selectedUser);
        }
    }
}
