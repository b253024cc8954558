/*
 * Gives the rest of the program one static place to read configuration. The first time any typed
 * setting is asked for, the per-user settings are fetched from the data access layer as a list of
 * named entries. Each typed getter then picks its entry by the matching name from the Settings
 * resource class and parses that entry's V string once into a cached object. Printer names, the
 * default waiter and the interface lock come from LocalSettings instead. ResetImpostazioni drops
 * the remote-backed caches so the next read fetches them again.
 */
using System;
using System.Collections.Generic;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;

namespace Presentation.Settings.Base
{
    /// <summary>
    /// Gestore delle impostazioni
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// Null means not loaded yet; it is filled on the first read of Impostazioni and cleared by
        /// ResetImpostazioni.
        /// </summary>
        private static List<Impostazione> _impostazioni;
        private static VarieSetting _varieSetting;
        private static StampeSetting _stampeSetting;
        private static CopertoServizioSetting _copertoServizioSetting;
        private static MagazzinoSetting _magazzinoSetting;
        private static SuoniSetting _suoniSetting;
        /// <summary>
        /// Built from LocalSettings, not from the remote list, and ResetImpostazioni does not clear
        /// it, so it keeps the value parsed on its first read.
        /// </summary>
        private static BloccaInterfacciaSetting _bloccaInterfacciaSetting;

        /// <summary>
        /// Parte privata delle impostazioni
        /// </summary>
        private static List<Impostazione> Impostazioni
        {
            get
            {
                if (_impostazioni == null)
                {
                    // The list is fetched for whichever IdUtente is in effect at that moment;
                    // after a change of user the cache still holds the old user's entries until
                    // ResetImpostazioni is called.
                    _impostazioni = DataAccessManager.ImpostazioneManager.GetAll(IdUtente);
                }
                return _impostazioni;
            }
        }

        /// <summary>
        /// Impostazioni varie
        /// </summary>
        public static VarieSetting VarieSetting
        {
            get
            {
                if (_varieSetting == null)
                {
                    // Requires an entry whose N equals the Settings.Varie string: if none exists,
                    // Find returns null and reading V throws. The same rule holds for the other
                    // typed getters below.
                    _varieSetting = new VarieSetting(Impostazioni.Find(o => o.N == Settings.Varie).V);
                }
                return _varieSetting;
            }
        }

        /// <summary>
        /// Impostazioni stampe
        /// </summary>
        public static StampeSetting StampeSetting
        {
            get
            {
                if (_stampeSetting == null)
                {
                    _stampeSetting = new StampeSetting(Impostazioni.Find(o => o.N == Settings.Stampe).V);
                }
                return _stampeSetting;
            }
        }

        /// <summary>
        /// Impostazioni coperto e servizio
        /// </summary>
        public static CopertoServizioSetting CopertoServizioSetting
        {
            get
            {
                if (_copertoServizioSetting == null)
                {
                    _copertoServizioSetting = new CopertoServizioSetting(Impostazioni.Find(o => o.N == Settings.CopertoServizio).V);
                }
                return _copertoServizioSetting;
            }
        }

        /// <summary>
        /// Impostazioni magazzino
        /// </summary>
        public static MagazzinoSetting MagazzinoSetting
        {
            get
            {
                if (_magazzinoSetting == null)
                {
                    _magazzinoSetting = new MagazzinoSetting(Impostazioni.Find(o => o.N == Settings.Magazzino).V);
                }
                return _magazzinoSetting;
            }
        }

        /// <summary>
        /// Impostazioni suoni
        /// </summary>
        public static SuoniSetting SuoniSetting
        {
            get
            {
                if (_suoniSetting == null)
                {
                    _suoniSetting = new SuoniSetting(Impostazioni.Find(o => o.N == Settings.Suoni).V);
                }
                return _suoniSetting;
            }
        }

        /// <summary>
        /// Svuota la cache delle impostazioni
        /// </summary>
        public static void ResetImpostazioni()
        {
            // Nulling the list as well as the parsed objects makes the next typed getter fetch
            // fresh entries and parse them again.
            SettingsManager._impostazioni = null;
            SettingsManager._varieSetting = null;
            SettingsManager._stampeSetting = null;
            SettingsManager._copertoServizioSetting = null;
            SettingsManager._magazzinoSetting = null;
            SettingsManager._suoniSetting = null;
        }

        /// <summary>
        /// Id dell'utente
        /// </summary>
        public static Guid IdUtente
        {
            get
            {
                // When the stored IdUtente equals Guid.Empty, the provisional id is returned
                // instead.
                if (LocalSettings.Default.IdUtente.CompareTo(Guid.Empty) != 0)
                    return LocalSettings.Default.IdUtente;
                else
                    return LocalSettings.Default.IdUtenteProvvisorio;
            }
        }

        /// <summary>
        /// Stampante delle portate
        /// </summary>
        public static String StampantePortate
        {
            // The printer and waiter getters read LocalSettings on every call and cache nothing,
            // so a changed local setting shows at once.
            get { return LocalSettings.Default.StampantePortate; }
        }

        /// <summary>
        /// Stampante delle bevande
        /// </summary>
        public static String StampanteBevande
        {
            get { return LocalSettings.Default.StampanteBevande; }
        }

        /// <summary>
        /// Stampante della cassa
        /// </summary>
        public static String StampanteCassa
        {
            get { return LocalSettings.Default.StampanteCassa; }
        }

        /// <summary>
        /// Stampnate delle pizze
        /// </summary>
        public static String StampantePizze
        {
            get { return LocalSettings.Default.StampantePizze; }
        }

        /// <summary>
        /// Cameriere da visualizzare come predefinito
        /// </summary>
        public static String Cameriere { get { return LocalSettings.Default.Cameriere; } }

        /// <summary>
        /// Impostazioni interfaccia
        /// </summary>
        public static BloccaInterfacciaSetting BloccaInterfacciaSetting
        {
            get
            {
                if (_bloccaInterfacciaSetting == null)
                {
                    // If the stored string splits into fewer than twelve parts, the constructor
                    // leaves every lock flag false.
                    _bloccaInterfacciaSetting = new BloccaInterfacciaSetting(LocalSettings.Default.BloccaInterfaccia);
                }
                return _bloccaInterfacciaSetting;
            }
        }
    }
}
