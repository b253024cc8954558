/*
 * Holds this station's user-scoped settings: the remembered or temporary user, the
 * locked-interfaces string, the waiter name and four printer names. Every property reads or writes
 * the base class indexer under its own name. Values live in memory until Save() writes them for
 * the current Windows user; the default attributes supply a value when nothing has been saved.
 */
namespace Presentation.Settings.Base {
    
    
    /// <summary>
    ///   Impostazioni di questa postazione, salvate per l'utente di Windows con Save().
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class LocalSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from different threads are
        /// serialized on one shared object.
        /// </summary>
        private static LocalSettings defaultInstance = ((LocalSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LocalSettings())));
        
        /// <summary>
        /// Every caller goes through this one instance, so a value set in one window is seen at
        /// once by the others, even before Save().
        /// </summary>
        public static LocalSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        ///   Utente che ha scelto di restare collegato su questa postazione.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        public global::System.Guid IdUtente {
            get {
                // The indexer key must match a defined setting name exactly, or the lookup throws.
                // The stored object is unboxed straight to Guid.
                return ((global::System.Guid)(this["IdUtente"]));
            }
            set {
                // Setting the value only changes it in memory and raises the change events. It is
                // lost on exit unless Save() runs afterwards.
                this["IdUtente"] = value;
            }
        }
        
        /// <summary>
        ///   Utente collegato senza memorizzare le credenziali.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        public global::System.Guid IdUtenteProvvisorio {
            get {
                // Kept apart from IdUtente, so a session without stored credentials can be told
                // apart from a remembered login.
                return ((global::System.Guid)(this["IdUtenteProvvisorio"]));
            }
            set {
                this["IdUtenteProvvisorio"] = value;
            }
        }
        
        /// <summary>
        ///   Interfacce bloccate, nel formato di BloccaInterfacciaSetting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BloccaInterfaccia {
            get {
                // The base class keeps this as a plain string, so the format of
                // BloccaInterfacciaSetting is parsed and rebuilt by its callers.
                return ((string)(this["BloccaInterfaccia"]));
            }
            set {
                this["BloccaInterfaccia"] = value;
            }
        }
        
        /// <summary>
        ///   Nome del cameriere.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Cameriere {
            get {
                // The stored string is returned as is, with no trimming or check.
                return ((string)(this["Cameriere"]));
            }
            set {
                this["Cameriere"] = value;
            }
        }
        
        /// <summary>
        ///   Stampante delle portate (vuota: stampante predefinita).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StampantePortate {
            get {
                // The four printer settings follow the same pattern, one string per printing
                // station. Each is read independently, so they can all name the same printer.
                return ((string)(this["StampantePortate"]));
            }
            set {
                this["StampantePortate"] = value;
            }
        }
        
        /// <summary>
        ///   Stampante delle bevande (vuota: stampante predefinita).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StampanteBevande {
            get {
                return ((string)(this["StampanteBevande"]));
            }
            set {
                // Like every setter here, this does not check that the printer exists. Any string
                // is stored.
                this["StampanteBevande"] = value;
            }
        }
        
        /// <summary>
        ///   Stampante delle pizze (vuota: stampante predefinita).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StampantePizze {
            get {
                // The cast to string cannot fail for a value stored through the setter, since that
                // setter only accepts strings.
                return ((string)(this["StampantePizze"]));
            }
            set {
                this["StampantePizze"] = value;
            }
        }
        
        /// <summary>
        ///   Stampante della cassa (vuota: stampante predefinita).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StampanteCassa {
            get {
                return ((string)(this["StampanteCassa"]));
            }
            set {
                // Assigning the same value again still goes through the indexer, so the change
                // events still fire.
                this["StampanteCassa"] = value;
            }
        }
    }
}
