using System;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    [Collection("Database")]
    public class MenuTests
    {
        [Fact]
        public void LoginOpensTheMainMenu()
        {
            string device = Telefono.NuovaDitta("menu");
            try
            {
                Telefono.Entra(device);
                Assert.Null(Device.CrashException);
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
