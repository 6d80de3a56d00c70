/*
 * Exposes a remote service to COM clients: every public member except Set_Appserver and Dispose
 * forwards to the WCF proxy held in com, first turning COM variants such as DBNull or a single
 * value into the object arrays the contract expects. Set_Appserver has to run before any other
 * call because it creates that proxy, and ProgramLogin records its input so InicializaServer can
 * later rebuild the channel and log in again. The AS_ data methods except AS_Execute, and
 * EjecutarSQL, use that to retry once after a lost connection; AS_ApplyUpdates, AS_GetRecords and
 * EjecutarSQL also retry after a timeout. Most caught errors are rethrown as COMException.
 */
namespace KNmPaceiBD
{
    using System.Runtime.InteropServices;
    using System;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [ProgId("KNmPaceiBD.KNmPacei")]
    [GuidAttribute("88063F7E-EA00-4AB4-A315-0A096B916901")]
    public class KNmPacei : IKNmPacei, Midas.IAppServer, System.IDisposable
    {

        /// <summary>
        /// Proxy to the remote service, null until Set_Appserver runs; a forwarding call made
        /// before then raises NullReferenceException, which the catch-all clauses turn into a
        /// COMException.
        /// </summary>
        ServiceReference.IAppServerService com;
        
        /// <summary>
        /// Login input from the most recent ProgramLogin call, replayed by InicializaServer so a
        /// rebuilt channel is authenticated with the same data.
        /// </summary>
        object g_data_in;

        /// <summary>
        /// Receives the output of the replayed login; only used as an out target by
        /// InicializaServer.
        /// </summary>
        object g_data_out;

        /// <summary>
        /// Error text from the replayed login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        string g_Txterror;

        /// <summary>
        /// Kept together with g_port so that InicializaServer can rebuild the channel with the
        /// same arguments Set_Appserver last received.
        /// </summary>
        string g_host;

        string g_port;
        
        /// <summary>
        /// A null result from the service is returned as DBNull.Value, so the COM caller gets a
        /// database-null variant instead of an empty reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            try {
                object result;
                    result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null) { return DBNull.Value; } else { return result; }
                
            }
            catch (System.ServiceModel.FaultException ex) {
                // A service-side fault keeps only its own message; the catch-all below prefixes
                // the message with the exception's type name instead.
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    // Reconnects and logs in again, then repeats the call exactly once; an
                    // exception thrown by this retry leaves the catch block as is and is not
                    // converted to COMException.
                    InicializaServer();
                    object result;
                        result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                    if (result == null) { return DBNull.Value; } else { return result; }
                       }
            catch (System.TimeoutException)
            {
                    // A timeout gets the same reconnect-and-retry-once treatment as a lost
                    // connection in this method.
                    InicializaServer();
                    object result;
                        result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                    if (result == null) { return DBNull.Value; } else { return result; }
                       
            }
            catch (System.Exception ex3) {
                throw new System.Runtime.InteropServices.COMException(ex3.GetType().FullName + ex3.Message);
            }
        }
        
        /// <summary>
        /// Normalizes COM arguments before forwarding, because the contract needs a non-null
        /// command text and an object[] of parameters.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            object result = null;
            // A null CommandText is sent as an empty string.
            if ((CommandText == null)) {
                CommandText = "";
            }
            // A DBNull Params is first replaced by an empty string, so the branch below wraps it.
            // Example: DBNull → "" → new object[] { "" }.
            if ((Params is System.DBNull)) {
            Params = "";
                }
            object[] losparams;
            // An object[] is passed through unchanged, for example { 1, "A" }. Any other value,
            // including null or a single scalar, is wrapped in a one-element array.
            if ((Params is object[] && !(Params is System.DBNull)))
            {
                losparams = (object[])Params;
            }
            else {
                losparams = new object[1];
                losparams[0] = Params;
            }
            try {
                    result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref losparams, ref OwnerData);
                // Params is set to an empty string after the call instead of receiving losparams,
                // so values the service writes back into the ref array do not reach the COM
                // caller.
                Params = "";
                return result;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    // Reconnect, then one retry that reuses the already normalized losparams.
                    InicializaServer();
                        result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref losparams, ref OwnerData);
                    Params = "";
                    return result;
                }
            catch (System.TimeoutException)
            {
                    InicializaServer();
                        result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref losparams, ref OwnerData);
                    Params = "";
                    return result;
                }
            catch (System.Exception ex2) {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + ex2.Message);
            }
        }
        
        /// <summary>
        /// Unlike AS_GetRecords, a non-DBNull Data is cast directly to object[]. That cast runs
        /// before the try, so a wrong type reaches the caller as an InvalidCastException, not a
        /// COMException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data) {
            object[] m_data = null;
            if ((Data is System.DBNull)) {
                m_data = new object[1];
                m_data[0] = "";
			}
			else {
                    m_data = ((object[])(Data));
            }
            try
            {
                return com.AS_DataRequest(ProviderName, m_data);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    // Only a lost connection triggers a reconnect and one retry here; a timeout
                    // falls through to the re-login message below.
                    InicializaServer();
                    return com.AS_DataRequest(ProviderName, m_data);
                }
                catch (System.TimeoutException ex1) {
                // MensajeInactividad is used here instead of ex1.Message, so every timeout
                // shows the same re-login prompt.
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + ex1.Message);
            }
        }
        
        /// <summary>
        /// Follows the AS_DataRequest pattern: reconnect and retry once on a communication failure,
        /// and report a timeout with MensajeInactividad.
        /// </summary>
        public object AS_GetProviderNames() {
            try {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    InicializaServer();
                    return com.AS_GetProviderNames();
                }
                catch (System.TimeoutException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + ex1.Message);
            }
        }
        
        /// <summary>
        /// Same reconnect-on-communication-failure and timeout-message pattern as
        /// AS_GetProviderNames; OwnerData travels to the service and back by reference.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    InicializaServer();
                    return com.AS_GetParams(ProviderName, ref OwnerData);
                }
                catch (System.TimeoutException ex2) {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + ex1.Message);
            }
        }
        
        /// <summary>
        /// Row and OwnerData go to the service as received, without normalization, and errors
        /// follow the AS_GetParams pattern.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    InicializaServer();
                    return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
                }
                catch (System.TimeoutException e3) {
                throw new System.Runtime.InteropServices.COMException(e3.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex2) {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + ex2.Message);
            }
        }
        
        /// <summary>
        /// Unlike the other AS_ methods, it does not reconnect: a communication failure is rethrown
        /// as a COMException carrying only its own message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try
            {
                   com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
               }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.Message);
            }
            catch (System.TimeoutException ex2) {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + ex1.Message);
            }
        }
        
        /// <summary>
        /// Communication failures and timeouts are not thrown; they produce a 0 result, a boxed 0
        /// as output data and the exception message as error text. Other errors become
        /// COMExceptions.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                int result;

                // Stored before the cast and the call, so InicializaServer replays this input even
                // if this login fails.
                g_data_in = p_data_in;
                // A non-array input throws InvalidCastException here, which the last catch turns
                // into a COMException holding only its message.
                object[] p_inDatos = (object[])p_data_in;
                
                    object[] outDatos;
                    result = com.ProgramLogin(p_inDatos, out outDatos, out p_txtError);
                    p_data_out = outDatos;
                
                return result;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1)
            {
                // A boxed integer 0 is placed in the out data, since no array came back.
                p_data_out = 0;
                p_txtError = ex1.Message;
                return 0;

            }
            catch (System.TimeoutException e3) {
                p_data_out = 0;
                p_txtError = e3.Message;
                return 0;
            }
            catch (System.Exception ex1)
            {
                throw new System.Runtime.InteropServices.COMException(ex1.Message);
            }
        }
        
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pins;
            int result;
            // A DBNull input is sent as new object[] { "" }. Any other input must already be an
            // object[], and that cast runs outside the try.
            if ((pDataIN is System.DBNull))
            {
                pins = new object[1];
                pins[0] = "";
            }
            else
            {
                pins = ((object[])(pDataIN));
            }

            try
            {
                
                    object[] outs;
                    result = com.Generic(pins, out outs);
                    pDataOUT = outs;
                
                return result;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                // There is no reconnect here; a lost connection is reported with the same re-login
                // message as a timeout.
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + MensajeInactividad);
            }
            catch (System.Exception ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + ex2.Message);
            }
        }

        /// <summary>
        /// Returns the service's date and time unchanged. From here on, error messages put two
        /// spaces between the type name and the text.
        /// </summary>
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
            }
        }
        

		/// <summary>
		/// Forwards the program code as is; like the following methods, it does not reconnect on a
		/// failed connection.
		/// </summary>
		public void ActualizarSalidas(string pStCodProg)
		{
			try
			{
                 com.ActualizarSalidas(pStCodProg);
			}
            catch (System.ServiceModel.FaultException ex)
            {
				throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception ex2)
            {
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
			}
		}
        

		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
		{
			try
			{
                // The cast is inside the try, so a non-array pArrPrograma becomes a COMException
                // whose message starts with the InvalidCastException type name.
                object[] arrPrograma = (object[])pArrPrograma;
                object[] resultado;
                
                    com.BuscarPathProgramaArreglo(arrPrograma, pStParams, pStTipUsua, pStCodUsua, out resultado);
                pDataOUT = resultado;
			}
            catch (System.ServiceModel.FaultException ex)
            {
				throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception ex2)
            {
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
			}
		}
        
        public int GenerarRMT(object pDataIN) 
		{
			try
			{
                // The cast is inside the try, so a wrong input type is reported as a COMException
                // with the cast exception's type name.
                object[] pins = (object[])pDataIN;
                    return com.GenerarRMT(pins);
			}
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1)
            {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);

            }
            catch (System.TimeoutException ex2)
			{
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.Exception ex2)
			{
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
			}
		}
        
        public void AsignaEmpresa(object pDataIN)
		{
			try
			{
                // AsignaEmpresa returns nothing, so a caller learns of a problem only through the
                // COMException raised below.
                object[] pins = (object[])pDataIN;
                
                    com.AsignaEmpresa(pins);
                
			}
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception ex2)
            {
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
			}
		}
        
        /// <summary>
        /// Outside the AS_ group, the only method that reconnects, after both a communication
        /// failure and a timeout, and then runs the request once more.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pins = (object[])pDataIN;
                object[] outs;
                int result;
                
                    result = com.EjecutarSQL(pins, out outs, out pStError);
                
                pDataOUT = outs;
                return result;
            }
            catch (System.ServiceModel.FaultException ex) {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                    InicializaServer();
                    // Locals declared in the try block are out of scope in a catch, so the input
                    // is cast again before the retry.
                    object[] pins = (object[])pDataIN;
                    object[] outs;
                    int result;
                        result = com.EjecutarSQL(pins, out outs, out pStError);

                        pDataOUT = outs;
                    return result;
                } catch (System.TimeoutException)
            {
                    InicializaServer();
                    object[] pins = (object[])pDataIN;
                    object[] outs;
                    int result;
                        result = com.EjecutarSQL(pins, out outs, out pStError);

                        pDataOUT = outs;
                    return result;

                }
            catch (System.Exception ex2)
            {
                throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
            }
        }
        
        /// <summary>
        /// Passes the service's response code, output array and error text back unchanged; failed
        /// connections and timeouts are not retried.
        /// </summary>
        public int DiviPol(object pDataIn, out object pDataOut, out string pStError)
		{
			try
			{
				object[] lpDataIN = (object[])pDataIn;
                
                    object[] lpDataOUT;
                    int lnRespuesta = com.DiviPol(lpDataIN, out lpDataOUT, out pStError);
                
                pDataOut = lpDataOUT;
				return lnRespuesta;
			}
            catch (System.ServiceModel.FaultException ex)
            {
				throw new System.Runtime.InteropServices.COMException(ex.Message);
			}
            catch (System.ServiceModel.CommunicationException ex1) {
                throw new System.Runtime.InteropServices.COMException(ex1.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException ex2)
			{
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.Exception ex2)
			{
				throw new System.Runtime.InteropServices.COMException(ex2.GetType().FullName + "  " + ex2.Message);
			}
		}

        /// <summary>
        /// Spanish user message telling the user the inactivity time was exceeded and asking them
        /// to log in again. It is appended to the exception type name in place of the original
        /// message.
        /// </summary>
        string MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// A login result of 1 is treated as failure and raised with the service's error text; any
        /// other result lets the caller go on to retry. Example: 1 → COMException(g_Txterror); 0,
        /// including the 0 ProgramLogin returns when the connection fails again, → normal return.
        /// </summary>
        private void InicializaServer() {
            // The new channel must exist before the login so that the retried request uses the
            // same authenticated session, because the contract requires sessions.
            Set_Appserver(g_host, g_port);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Replaces the proxy, aborting the previous channel, which after a reconnect may be faulted
        /// or left open on a dead connection. Both arguments are passed unchanged to ServiceWrapper.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB) {
            g_host = valueA;
            g_port = valueB;
            // On the first call com is still null and there is no channel to abort.
            if (com != null) {
                ((System.ServiceModel.IClientChannel)(com)).Abort();
            }
            // Only the wrapper's Channel is kept; it becomes the proxy for all later calls.
            com = new KactusDiscovery.ServiceWrapper<KNmPaceiBD.ServiceReference.IAppServerService>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A faulted channel is aborted because closing it would throw. Otherwise Close ends the
        /// session in an orderly way. com is not reset to null afterwards.
        /// </summary>
        public void Dispose() {
            if (com != null) {
                if (((System.ServiceModel.IClientChannel)(com)).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((System.ServiceModel.IClientChannel)(com)).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)(com)).Close();
                }
            }
        }
    }
}
