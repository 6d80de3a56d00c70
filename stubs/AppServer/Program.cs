// Stand-in for the remote application server, which can't be had here: it hosts the contract of
// src/ServiceReference on net.tcp://localhost:PORT/ and answers from what it is sent.
// Usage: AppServer.exe PORT USER=PASSWORD...
namespace AppServer
{
    using System.Collections.Generic;
    using System.Linq;
    using KNmPaceiBD.ServiceReference;

    public class Program : IAppServerService
    {
        static readonly Dictionary<string, string> usuarios = new Dictionary<string, string>();
        static readonly Dictionary<string, List<object>> tablas = new Dictionary<string, List<object>>();
        static readonly Dictionary<string, object> parametros = new Dictionary<string, object>();

        static void Main(string[] args)
        {
            foreach (string par in args.Skip(1))
            {
                string[] partes = par.Split(new[] { '=' }, 2);
                usuarios[partes[0]] = partes[1];
            }
            System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(typeof(Program));
            KactusDiscovery.KnownTypesBehavior.Apply(host.AddServiceEndpoint(typeof(IAppServerService),
                new System.ServiceModel.NetTcpBinding(), "net.tcp://localhost:" + args[0] + "/"));
            host.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            System.Console.WriteLine("Escuchando en el puerto " + args[0]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        static void Registrar(string operacion, object argumento)
        {
            object[] arreglo = argumento as object[];
            System.Console.WriteLine(operacion + " " + (arreglo == null ? argumento : string.Join(",", arreglo)));
        }

        static int Largo(object[] datos)
        {
            return datos == null ? 0 : datos.Length;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", ProviderName);
            lock (tablas)
            {
                if (!tablas.ContainsKey(ProviderName)) tablas[ProviderName] = new List<object>();
                tablas[ProviderName].AddRange((object[])Delta);
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", ProviderName);
            lock (tablas)
            {
                if (!tablas.ContainsKey(ProviderName))
                    throw new System.ServiceModel.FaultException("Proveedor " + ProviderName + " no existe");
                parametros[ProviderName] = Params;
                object[] filas = (Count == -1 ? tablas[ProviderName] : tablas[ProviderName].Take(Count)).ToArray();
                RecsOut = filas.Length;
                return filas;
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", ProviderName);
            return Data;
        }

        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames", "");
            lock (tablas) return string.Join(",", tablas.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", ProviderName);
            lock (tablas) return parametros.ContainsKey(ProviderName) ? parametros[ProviderName] : null;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", ProviderName);
            lock (tablas) parametros[ProviderName] = Params;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("ProgramLogin", pDataIN[0]);
            string clave;
            if (usuarios.TryGetValue((string)pDataIN[0], out clave) && clave == (string)pDataIN[1])
            {
                pDataOUT = new object[] { pDataIN[0] };
                pStError = "";
                return 0;
            }
            pDataOUT = null;
            pStError = "Usuario o clave no válidos";
            return 1;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", pDataIN);
            pDataOUT = pDataIN;
            return Largo(pDataIN);
        }

        public System.DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor", "");
            return System.DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", pArrPrograma);
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", pDataIN);
            return Largo(pDataIN);
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", pDataIN);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("EjecutarSQL", pDataIN);
            pDataOUT = pDataIN;
            pStError = "";
            return Largo(pDataIN);
        }

        public int DiviPol(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("DiviPol", pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return Largo(pDataIn);
        }
    }
}
