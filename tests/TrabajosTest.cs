namespace KNmPaceiBD.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using Xunit;

    /// <summary>Each job of KNmPacei against one stand-in, held as its COM caller holds it.</summary>
    public class TrabajosTest : IClassFixture<TrabajosTest.Conexion>
    {
        /// <summary>
        /// One session for the class: Mono's net.tcp listener can lose a connection that arrives
        /// while another session is closing, so no session here closes before the end.
        /// </summary>
        public class Conexion : Servidor
        {
            public readonly KNmPacei Objeto;

            public Conexion()
            {
                Objeto = Conectar();
            }
        }

        readonly Servidor servidor;
        readonly IKNmPacei kn;
        readonly Midas.IAppServer app;
        /// <summary>
        /// xUnit builds a new instance for each test, so owner starts as this value every time and
        /// a test can check that it comes back unchanged.
        /// </summary>
        object owner = "dueño";
        int cuenta;

        public TrabajosTest(Conexion servidor)
        {
            this.servidor = servidor;
            kn = servidor.Objeto;
            app = servidor.Objeto;
        }

        [Fact]
        public void Set_Appserver_lleva_las_llamadas_al_servidor()
        {
            IKNmPacei nuevo = new KNmPacei();
            COMException ex = Assert.Throws<COMException>(() => nuevo.GenerarRMT(new object[0]));
            Assert.StartsWith("System.NullReferenceException", ex.Message);
            nuevo.Set_Appserver("localhost", servidor.Puerto);
            Assert.Equal(2, nuevo.GenerarRMT(new object[] { 1, 2 }));
        }

        [Fact]
        public void ProgramLogin_acepta_y_rechaza()
        {
            object datos;
            string error;
            Assert.Equal(0, kn.ProgramLogin(new object[] { "ana", "secreta" }, out datos, out error));
            Assert.Equal(new object[] { "ana" }, datos);
            Assert.Equal(1, kn.ProgramLogin(new object[] { "ana", "mala" }, out datos, out error));
            Assert.Equal("Usuario o clave no válidos", error);
        }

        [Fact]
        public void AS_GetRecords_devuelve_las_filas()
        {
            app.AS_ApplyUpdates("productos", new object[] { "a", "b", "c" }, 0, out cuenta, ref owner);
            object parametros = new object[] { "x" };
            // Count 2 takes the first two of the three rows added above; Params is expected back
            // as an empty string, not the array that was sent.
            Assert.Equal(new object[] { "a", "b" }, app.AS_GetRecords("productos", 2, out cuenta, 0, null, ref parametros, ref owner));
            Assert.Equal(2, cuenta);
            Assert.Equal("", parametros);
        }

        [Fact]
        public void AS_ApplyUpdates_agrega_las_filas()
        {
            Assert.Equal(DBNull.Value, app.AS_ApplyUpdates("clientes", new object[] { new object[] { 1, "Ana" } }, 0, out cuenta, ref owner));
            Assert.Equal(0, cuenta);
            Assert.Equal("dueño", owner);
            object parametros = "";
            Assert.Equal(new object[] { new object[] { 1, "Ana" } }, app.AS_GetRecords("clientes", -1, out cuenta, 0, "", ref parametros, ref owner));
        }

        [Fact]
        public void AS_GetProviderNames_y_AS_GetParams()
        {
            app.AS_ApplyUpdates("ciudades", new object[] { "Cali" }, 0, out cuenta, ref owner);
            object parametros = new object[] { "p" };
            app.AS_GetRecords("ciudades", -1, out cuenta, 0, "", ref parametros, ref owner);
            Assert.Contains("ciudades", ((string)app.AS_GetProviderNames()).Split(','));
            // GetParams gives back what the last GetRecords on this provider sent.
            Assert.Equal(new object[] { "p" }, app.AS_GetParams("ciudades", ref owner));
        }

        [Fact]
        public void AS_DataRequest_y_AS_RowRequest()
        {
            Assert.Equal(new object[] { "d" }, app.AS_DataRequest("datos", new object[] { "d" }));
            Assert.Equal("fila", app.AS_RowRequest("datos", "fila", 1, ref owner));
        }

        [Fact]
        public void AS_Execute_deja_Params_del_servidor()
        {
            object parametros = new object[] { 1, 2 };
            app.AS_Execute("ordenes", "update", ref parametros, ref owner);
            Assert.Equal(new object[] { 1, 2 }, parametros);
            Assert.Equal("dueño", owner);
            Assert.Equal(new object[] { 1, 2 }, app.AS_GetParams("ordenes", ref owner));
        }

        [Fact]
        public void Generic_devuelve_resultado_y_arreglo()
        {
            object salida;
            Assert.Equal(2, kn.Generic(new object[] { "a", "b" }, out salida));
            Assert.Equal(new object[] { "a", "b" }, salida);
        }

        [Fact]
        public void BuscarFechaServidor_da_la_fecha_del_servidor()
        {
            Assert.InRange(kn.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_y_AsignaEmpresa_llegan_al_servidor()
        {
            kn.ActualizarSalidas("P001");
            kn.AsignaEmpresa(new object[] { "E01", 7 });
            Assert.True(servidor.Recibio("ActualizarSalidas P001"));
            Assert.True(servidor.Recibio("AsignaEmpresa E01,7"));
        }

        [Fact]
        public void BuscarPathProgramaArreglo_devuelve_el_arreglo()
        {
            object salida;
            kn.BuscarPathProgramaArreglo(new object[] { "P1" }, "", "A", "ana", out salida);
            Assert.Equal(new object[] { "P1" }, salida);
        }

        [Fact]
        public void EjecutarSQL_y_DiviPol()
        {
            object salida;
            string error;
            Assert.Equal(1, kn.EjecutarSQL(new object[] { "select 1" }, out salida, out error));
            Assert.Equal(new object[] { "select 1" }, salida);
            Assert.Equal("", error);
            Assert.Equal(2, kn.DiviPol(new object[] { "76", "001" }, out salida, out error));
            Assert.Equal(new object[] { "76", "001" }, salida);
        }

        [Fact]
        public void Fault_del_servidor_llega_solo_con_su_texto()
        {
            object parametros = "";
            COMException ex = Assert.Throws<COMException>(() => app.AS_GetRecords("nadie", -1, out cuenta, 0, "", ref parametros, ref owner));
            Assert.Equal("Proveedor nadie no existe", ex.Message);
        }

        [Fact]
        public void DBNull_se_envia_como_cadena_vacia()
        {
            app.AS_ApplyUpdates("nulos", new object[] { "f" }, 0, out cuenta, ref owner);
            // DBNull is expected to be sent as an empty string: locally it comes back as "", and
            // on the server it is stored as a one-element array holding "".
            object parametros = DBNull.Value;
            app.AS_GetRecords("nulos", -1, out cuenta, 0, null, ref parametros, ref owner);
            Assert.Equal("", parametros);
            Assert.Equal(new object[] { "" }, app.AS_GetParams("nulos", ref owner));
            Assert.Equal(new object[] { "" }, app.AS_DataRequest("nulos", DBNull.Value));
            object salida;
            kn.Generic(DBNull.Value, out salida);
            Assert.Equal(new object[] { "" }, salida);
            // A plain string where an array is wanted is not converted and is expected to give
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => app.AS_DataRequest("nulos", "texto"));
        }
    }
}
