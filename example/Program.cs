// The COM caller's part: Example.exe HOST PORT USER PASSWORD
namespace Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            KNmPaceiBD.KNmPacei objeto = new KNmPaceiBD.KNmPacei();
            KNmPaceiBD.IKNmPacei servidor = objeto;
            // Set_Appserver must come first: it gives the object the host and port that its later
            // calls go to.
            servidor.Set_Appserver(args[0], args[1]);
            object datos;
            string error;
            int resultado = servidor.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
            System.Console.WriteLine(resultado + " " + error);
            // ProgramLogin returns 0 when the user and password are accepted, so the server date
            // is asked for only then.
            if (resultado == 0)
            {
                System.Console.WriteLine(servidor.BuscarFechaServidor());
            }
            objeto.Dispose();
        }
    }
}
