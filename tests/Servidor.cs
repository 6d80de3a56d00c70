namespace KNmPaceiBD.Tests
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// The app-server stand-in run as its own process on a free loopback port, with the lines it prints.
    /// </summary>
    public class Servidor : System.IDisposable
    {
        public readonly string Puerto;
        readonly List<string> lineas = new List<string>();
        Process proceso;

        public Servidor()
        {
            System.Net.Sockets.TcpListener libre = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((System.Net.IPEndPoint)libre.LocalEndpoint).Port.ToString();
            libre.Stop();
            Iniciar("ana=secreta");
        }

        public void Iniciar(string usuarios)
        {
            string exe = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AppServer.exe");
            proceso = Process.Start(new ProcessStartInfo("mono", exe + " " + Puerto + " " + usuarios) { UseShellExecute = false, RedirectStandardOutput = true });
            System.Threading.ManualResetEvent escuchando = new System.Threading.ManualResetEvent(false);
            proceso.OutputDataReceived += (s, e) => { lock (lineas) lineas.Add(e.Data); escuchando.Set(); };
            proceso.BeginOutputReadLine();
            escuchando.WaitOne(30000);
        }

        /// <summary>Kills the stand-in and starts it again on the same port with other users.</summary>
        public void Reiniciar(string usuarios)
        {
            Dispose();
            lock (lineas) lineas.Clear();
            Iniciar(usuarios);
        }

        public bool Recibio(string linea)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (lineas) if (lineas.Contains(linea)) return true;
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>A KNmPacei connected to the stand-in and logged in, as the COM caller leaves it.</summary>
        public KNmPacei Conectar()
        {
            KNmPacei objeto = new KNmPacei();
            IKNmPacei kn = objeto;
            kn.Set_Appserver("localhost", Puerto);
            object datos;
            string error;
            kn.ProgramLogin(new object[] { "ana", "secreta" }, out datos, out error);
            return objeto;
        }

        public void Dispose()
        {
            proceso.Kill();
            proceso.WaitForExit();
        }
    }
}
