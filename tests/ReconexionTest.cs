namespace KNmPaceiBD.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using Xunit;

    /// <summary>Each test with its own stand-in: what KNmPacei does when the connection ends.</summary>
    public class ReconexionTest
    {
        object owner;
        int cuenta;

        [Fact]
        public void Reconecta_y_repite_el_login()
        {
            using (Servidor servidor = new Servidor())
            {
                Midas.IAppServer app = servidor.Conectar();
                IKNmPacei generico = servidor.Conectar();
                IKNmPacei login = servidor.Conectar();
                // Same user as before, so the Midas calls below are expected to log in again and
                // then succeed.
                servidor.Reiniciar("ana=secreta");

                Assert.Equal(DBNull.Value, app.AS_ApplyUpdates("tras", new object[] { "f" }, 0, out cuenta, ref owner));
                object parametros = "";
                Assert.Equal(new object[] { "f" }, app.AS_GetRecords("tras", -1, out cuenta, 0, "", ref parametros, ref owner));
                Assert.True(servidor.Recibio("ProgramLogin ana"));

                object salida;
                // Generic, unlike the Midas calls above, is expected not to reconnect but to fail
                // with the inactivity message.
                COMException ex = Assert.Throws<COMException>(() => generico.Generic(new object[] { "g" }, out salida));
                Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);

                string error;
                // A new login on a dropped session is expected to return 0, with 0 as its data and
                // a non-empty error.
                Assert.Equal(0, login.ProgramLogin(new object[] { "ana", "secreta" }, out salida, out error));
                Assert.Equal(0, salida);
                Assert.NotEmpty(error);
            }
        }

        [Fact]
        public void Login_repetido_rechazado_da_COMException()
        {
            using (Servidor servidor = new Servidor())
            {
                Midas.IAppServer app = servidor.Conectar();
                // The user these sessions logged in with is gone, so the repeat login fails and
                // its error text becomes the COMException message.
                servidor.Reiniciar("otro=clave");
                COMException ex = Assert.Throws<COMException>(() => app.AS_ApplyUpdates("tras", new object[] { "f" }, 0, out cuenta, ref owner));
                Assert.Equal("Usuario o clave no válidos", ex.Message);
            }
        }

        [Fact]
        public void Dispose_cierra_el_canal()
        {
            using (Servidor servidor = new Servidor())
            {
                KNmPacei objeto = servidor.Conectar();
                objeto.Dispose();
                Assert.Throws<COMException>(() => ((IKNmPacei)objeto).BuscarFechaServidor());
            }
        }
    }
}
