/*
 * Enumerations for the receiver configuration code: eBefehl is internal and tells which modem
 * reply a command waits for, and the others are public.
 */
namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Any value but None puts the receive handler into modem mode and makes Befehl_senden wait
    /// until PraserModem accepts the reply.
    /// </summary>
    internal enum eBefehl        : int { None = 0, Protokoll, Funkkanal, Funkkanalliste }
    public enum eKorrekturdaten : int { None = 0, SIM, Verbindung, Funkmodem } 
    public enum eModulation     : int { None = 0, _4FSK, GMSK } 
    public enum ePositionMode   : int { Unkown = 0, Rover, Basis } 
    /// <summary>
    /// Grouped in blocks by family, 0 to 8, 10 to 15 and 20 to 25. As 0 is Spectra_transparent, a
    /// zero-initialized value reads as that protocol, not None, which is 99.
    /// </summary>
    public enum eRadioProtocol  : int { Spectra_transparent = 0, 
                                        Spectra_TrimTalk_450S,
                                        Spectra_not_used,
                                        Spectra_SATEL ,
                                        Spectra_TrimMarkII_IIe,
                                        Spectra_TT450S_HW,
                                        Spectra_TRIMMARK3,
                                        Spectra_Transparent_FST,
                                        Spectra_U_Link, 

                                        Altus_SATELLINE_3AS = 10, 
                                        Altus_PacCrest_4FSK ,
                                        Altus_PacCrest_GMSK,  
                                        Altus_Trimtalk450s_P ,
                                        Altus_Trimtalk450s_T,  
                                        Altus_PacCrest__GMSK,  

                                        Septentio_PacCrest_GMSK = 20,
                                        Septentio_PacCrest_4FSK,    
                                        Septentio_PacCrest_FST, 
                                        Septentio_SATEL   ,    
                                        Septentio_TRIMTALK450S_P   , 
                                        Septentio_TRIMTALK450S_T   ,
                                        None = 99
                                        } 
    public enum eReceiverHersteller  { Unkown = 0, Spectra, Septentrio }
    /// <summary>
    /// Each value equals its rate in Hz, so an int cast gives the rate, e.g. Hz_05 gives 5.
    /// </summary>
    public enum eReceiverOutputRate  : int { Hz_01 = 1, Hz_02 = 2, Hz_05 = 5, Hz_10 = 10 }
    public enum eReceiverType        { Unkown = 0, SP_80, SP_60, PM_800,
                                             OBMENO_Basis_V1, OBMENO_Basis_V2,
                                             APS_3L, APS_3G,
                                             OBMENO_ReceiverBox_V1, OBMENO_ReceiverBox_V2 }
    public enum eSensitivity         : int { OFF = 0, LOW = 1, MED = 2, HIG = 3 }

}
