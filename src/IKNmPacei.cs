/*
 * Declares the COM-visible contract that KNmPacei implements alongside IAppServer. It covers
 * pointing the component at a server, logging in, and forwarding generic, SQL, date, program-path
 * and other requests, mostly as untyped object values with out results.
 */
using System.Runtime.InteropServices;

namespace KNmPaceiBD
{
    [ComVisibleAttribute(true)]
    [GuidAttribute("4D2B88B1-D03C-4FBC-862C-076257C8C149")]
    public interface IKNmPacei
    {
        void Set_Appserver(string valueA, string valueB);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);

        System.DateTime BuscarFechaServidor();

        void ActualizarSalidas(string pStCodProg);

        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);

        void AsignaEmpresa(object pDataIN);

        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);

        int DiviPol(object pDataIn, out object pDataOut, out string pStError);
    }

}
