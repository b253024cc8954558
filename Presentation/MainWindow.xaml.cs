using System;
using System.Windows;
using System.Threading;
using System.Collections.Generic;
using DataAccess.Objects;

namespace Presentation {
    using DataAccessRemote.Managers.Base;
    using DataAccessRemote.Objects;
    using DataAccessRemote.Objects.Base;
    using Login;
    using Presentation.Banco;
    using Presentation.Cassa;
    using Presentation.Magazzino;
    using Presentation.Settings.Base;
    using Presentation.Tablet;
    using Presentation.Utilities;
    using Resources;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IDisposable {
        /// <summary>
        /// These public counters and Guid-keyed dictionaries belong to this instance. The three
        /// order windows are built with this instance as their argument, so whatever is kept here
        /// lasts across openings of those windows.
        /// </summary>
        public int numeroStampeComandePortate = 1;
        public int numeroStampeComandeBevande = 1;
        public int numeroStampeComandePizze = 1;
        public Dictionary<Guid, int> stampePortateEffettuate = new Dictionary<Guid, int>();
        public Dictionary<Guid, int> stampeBevandeEffettuate = new Dictionary<Guid, int>();
        public Dictionary<Guid, int> stampePizzeEffettuate = new Dictionary<Guid, int>();

        /// <summary>
        /// Timer period in milliseconds: 120000 ms gives one Sync tick every two minutes. The first
        /// tick fires at once, because InizializzaTimers passes a due time of 0.
        /// </summary>
        private readonly int intervalloAggiornamento = 120000;
        /// <summary>
        /// Number of consecutive failed Sync ticks allowed. When numeroTentativo reaches 6 the
        /// application shuts down, and any successful tick resets the count to 0. At the daytime
        /// period the sixth failure comes ten minutes after the first.
        /// </summary>
        private readonly int numeroTentativiSincronizzazione = 6;
        /// <summary>
        /// From 20:00 until midnight only one tick in this many runs a sync. With 5 and a
        /// two-minute period, the server is polled every ten minutes.
        /// </summary>
        private readonly int synchSkipNumber = 5;

        /// <summary>
        /// Set from the server in InitializeAll and later passed to WndAccount.
        /// </summary>
        private int GiorniAllaScadenza;

        /// <summary>
        /// A System.Threading.Timer, so Sync runs on thread-pool threads rather than the UI thread.
        /// Anything Sync does to the application must go through the dispatcher, as
        /// ErroreDiConnessione does.
        /// </summary>
        private Timer tmrUpdate;

        /// <summary>
        /// Lock taken by Sync, so a tick that starts while the previous one is still running waits
        /// instead of writing the local tables at the same time.
        /// </summary>
        private readonly Object idSynching = new Object();

        /// <summary>
        /// Position in the evening skip cycle, from 0 to synchSkipNumber - 1. An evening sync runs
        /// only when it is 0.
        /// </summary>
        private int currentSkip;
        /// <summary>
        /// Failed ticks since the last successful one, counted inside the lock.
        /// </summary>
        private int numeroTentativo;

        #region Inizializzazione
        public MainWindow() {
            //Ottimizzazione stampa più fluida
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            metadata.DefaultValue = 30;
            // Dependency property metadata belongs to the type, not to this window. This override
            // therefore changes the default DesiredFrameRate of every Timeline in the process, the
            // FadeOut and FadeIn storyboards included.
            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), metadata); 

            // A Guid.Empty IdUtente means no user was remembered, so a login is required before
            // InitializeAll. With a stored id the login is skipped entirely.
            if (LocalSettings.Default.IdUtente.CompareTo(Guid.Empty) == 0) {
                WndLogin login = new WndLogin(false);
                if (login.ShowDialog().Value) {
                    // Only a login with MemorizzaCredenziali writes IdUtente. Otherwise the id
                    // goes to IdUtenteProvvisorio and IdUtente stays empty, so the next start asks
                    // for a login again.
                    if (login.MemorizzaCredenziali) {
                        LocalSettings.Default.IdUtente = login.IdUtente;
                        LocalSettings.Default.Save();
                    } else {
                        LocalSettings.Default.IdUtenteProvvisorio = login.IdUtente;
                        LocalSettings.Default.Save();
                    }
                    this.InitializeAll();
                    return;
                } else {
                    // On a cancelled login InitializeAll is never called, so the XAML content is
                    // not loaded and no timer starts. Shutdown is called only when an Application
                    // object exists.
                    if (Application.Current != null) {
                        Application.Current.Shutdown();
                    }
                }
            } else {
                this.InitializeAll();
                return;
            }
        }
        /// <summary>
        /// Can be called again at any time, as the settings and lock handlers do. Each call rereads
        /// the lock and pizzeria flags, sets the button visibility again and resizes the window.
        /// </summary>
        private void InizializzaStringhe() {
            this.lblBtnCucina.Content = Strings.WndMainWindowBtnCucina;
            this.lblBtnPianoBar.Content = Strings.WndMainWindowBtnPianoBar;
            this.lblBtnPizze.Content = Strings.WndMainWindowBtnPizzeria;
            this.lblBtnOrdinazioni.Content = Strings.WndMainWindowBtnOrdinazioni;
            this.lblBtnCassa.Content = Strings.WndMainWindowBtnCassa;
            this.lblBtnBanco.Content = Strings.WndMainWindowBtnBanco;
            this.lblBtnAmministrazione.Content = Strings.WndAmministrazioneTbiImpostazioni;
            this.lblBtnEsci.Content = Strings.WndMainWindowBtnEsci;
            this.lblMenu.Content = Strings.WndMainWindowBtnMenu;
            this.lblHelp.Content = Strings.WndMainWindowBtnHelp;
            this.lblStatistiche.Content = Strings.WndAmministrazioneTbiStatistiche;
            this.lblMagazzino.Content = Strings.WndAmministrazioneTbiMagazzino;
            this.lblAccount.Content = Strings.WndAmministrazioneTbiAccount;
            this.lblRichiediAssistenza.Content = Strings.RichiediAssistenza;
            // With the lock on, each Blocca flag collapses its button, but a button whose flag is
            // off keeps the visibility it already had. Only the pizzeria button is set both ways
            // here. The unlocked branch makes every other button visible, which is what undoes an
            // earlier lock.
            if (SettingsManager.BloccaInterfacciaSetting.BloccaInterfaccia) {
                this.lblBloccaInterfaccia.Content = Strings.SbloccaInterfaccia;
                if (SettingsManager.BloccaInterfacciaSetting.BloccaCucina) {
                    this.btnGestionePortate.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaBevande) {
                    this.btnGestioneBevande.Visibility = Visibility.Collapsed;
                }
                // The pizzeria button needs AbilitaPostazionePizzeria on and, while locked,
                // BloccaPizzeria off. Turning the station off hides it even with the lock off.
                if (SettingsManager.BloccaInterfacciaSetting.BloccaPizzeria || !SettingsManager.VarieSetting.AbilitaPostazionePizzeria) {
                    this.btnGestionePizze.Visibility = Visibility.Collapsed;
                } else {
                    this.btnGestionePizze.Visibility = Visibility.Visible;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaCassa) {
                    this.btnCassa.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni) {
                    this.btnTablet.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaBanco) {
                    this.btnBanco.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaMenu) {
                    this.btnMenu.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaStatistiche) {
                    this.btnStatistiche.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino) {
                    this.btnMagazzino.Visibility = Visibility.Collapsed;
                }
                if (SettingsManager.BloccaInterfacciaSetting.BloccaImpostazioni) {
                    this.btnAmministrazione.Visibility = Visibility.Collapsed;
                }
                if(SettingsManager.BloccaInterfacciaSetting.BloccaAccount) {
                    this.btnAccount.Visibility = Visibility.Collapsed;
                }
            } else {
                this.lblBloccaInterfaccia.Content = Strings.BloccaInterfaccia;
                this.btnGestionePortate.Visibility = Visibility.Visible;
                this.btnGestioneBevande.Visibility = Visibility.Visible;
                if (SettingsManager.VarieSetting.AbilitaPostazionePizzeria) {
                    this.btnGestionePizze.Visibility = Visibility.Visible;
                } else {
                    this.btnGestionePizze.Visibility = Visibility.Collapsed;
                }
                this.btnCassa.Visibility = Visibility.Visible;
                this.btnTablet.Visibility = Visibility.Visible;
                this.btnBanco.Visibility = Visibility.Visible;
                this.btnMenu.Visibility = Visibility.Visible;
                this.btnStatistiche.Visibility = Visibility.Visible;
                this.btnMagazzino.Visibility = Visibility.Visible;
                this.btnAmministrazione.Visibility = Visibility.Visible;
                this.btnAccount.Visibility = Visibility.Visible;
            }
            // Only Visible children of wrpTasti are counted, so a collapsed button frees its slot.
            int numeroPulsantiAbilitati = 0;
            foreach (UIElement u in this.wrpTasti.Children) {
                if (u.Visibility == Visibility.Visible) {
                    numeroPulsantiAbilitati++;
                }
            }
            // Five buttons per row. For example, 12 visible buttons give ceil(12 / 5) = 3 rows and
            // a height of 3 * 146 + 15 = 453; 5 give one row and 161; none gives 15. The cast to
            // double keeps the division from truncating before Math.Ceiling.
            double righe = Math.Ceiling((double)numeroPulsantiAbilitati / 5);
            this.Height = righe * 146 + 15;
        }
        private void InitializeAll() {
            // Must run before InizializzaStringhe, which writes into the named elements this call
            // creates.
            this.InitializeComponent();
            this.InizializzaStringhe();
            // Any exception in this block goes to ErroreDiConnessione, which shuts the application
            // down. That includes a remote call, parsing the device answer or a dialog. The timer
            // starts only after both checks pass.
            try {
                GiorniAllaScadenza = DataAccessManager.UtenteManager.GiorniAllaScadenza(SettingsManager.IdUtente);
                // Zero or negative days means the licence has expired: the message is shown and
                // the application closes. From 1 to 6 days, a warning shows the number between the
                // two text parts and startup continues. At 7 or more, nothing is shown.
                if (GiorniAllaScadenza <= 0) {
                    WndMessageBox messageBox = new WndMessageBox { FinestraDiConferma = false, Testo = Strings.LicenzaScaduta };
                    messageBox.MostraMessaggio();
                    messageBox.ShowDialog();
                    Application.Current.Shutdown();
                    return;
                } else if (GiorniAllaScadenza < 7) {
                    WndMessageBox messageBox = new WndMessageBox { FinestraDiConferma = false, Testo = Strings.LicenzaInScadenza1 + GiorniAllaScadenza.ToString() + Strings.LicenzaInScadenza2 };
                    messageBox.MostraMessaggio();
                    messageBox.ShowDialog();
                }
                // CheckDevice answers with a string whose first field before '|' must parse as a
                // boolean. False clears the stored IdUtente, so the next start asks for a login.
                // Text bool.Parse cannot read throws and falls into the catch.
                if (!bool.Parse(DataAccessManager.DeviceManager.CheckDevice(SettingsManager.IdUtente).Split("|")[0])) {
                    WndMessageBox messageBox = new WndMessageBox { FinestraDiConferma = false, Testo = Strings.DispositivoDisconnesso };
                    messageBox.MostraMessaggio();
                    messageBox.ShowDialog();
                    LocalSettings.Default.IdUtente = Guid.Empty;
                    LocalSettings.Default.Save();
                    Application.Current.Shutdown();
                    return;
                }
                this.InizializzaTimers();
            } catch {
                this.ErroreDiConnessione();
            }
        }
        /// <summary>
        /// Queues the shutdown on this window's dispatcher and returns at once, so Sync can call it
        /// from the timer thread. The caller keeps running until the UI thread processes the queued
        /// call.
        /// </summary>
        private void ErroreDiConnessione() {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => {
                Application.Current.Shutdown();
            }));
        }
        #endregion
        #region Avvio Timers

        private void InizializzaTimers() { //Servizi di sincornizzazione
            tmrUpdate = new Timer(Sync, null, 0, intervalloAggiornamento);
        }

        private void Sync(Object stateInfo) {
            // Before 20:00 every tick syncs; later, only ticks where currentSkip is 0 do.
            if (DateTime.Now.Hour < 20 || currentSkip == 0) {
                lock (idSynching) {
                    try {
                        // One remote call returns the lists for every kind. The steps below fetch
                        // only the rows that are missing or newer locally.
                        var synchronization = DataAccessManager.SyncManager.Sync(SettingsManager.IdUtente);
                        // Order matters: each type list adds and updates before the entries of that
                        // kind, and removes its types after them, so an entry has moved off or gone
                        // before its old type is removed. Pizzas and ingredients go before the
                        // pizza-ingredient pairs. Keep this order when adding a kind. An exception
                        // in any step skips the later steps for this tick.
                        List<string> tipiPortataDaRimuovere = SyncTipiPortata(synchronization.TP);
                        SyncPortate(synchronization.P);
                        DataAccess.Managers.TipoPortataManager.Remove(tipiPortataDaRimuovere);
                        List<string> tipiBevandaDaRimuovere = SyncTipiBevanda(synchronization.TB);
                        SyncBevande(synchronization.B);
                        DataAccess.Managers.TipoBevandaManager.Remove(tipiBevandaDaRimuovere);
                        List<string> tipiPizzaDaRimuovere = SyncTipiPizza(synchronization.TPz);
                        SyncPizze(synchronization.Pz);
                        DataAccess.Managers.TipoPizzaManager.Remove(tipiPizzaDaRimuovere);
                        SyncIngredienti(synchronization.I);
                        SyncIngredientiPizze(synchronization.IP);
                        SyncTavoli(synchronization.T);
                        // Reached only if every step succeeded, so a single failing kind makes the
                        // whole tick count as a failed attempt.
                        numeroTentativo = 0;
                    } catch {
                        // The connection is reset so the next tick retries on a new one. The
                        // failure count carries across ticks, and shutdown comes on the sixth
                        // consecutive failure.
                        ManagerProxy.ResetConnection();
                        numeroTentativo++;
                        if (numeroTentativo >= numeroTentativiSincronizzazione) {
                            ErroreDiConnessione();
                        }
                    }
                }
            }
            // In the evening the counter moves on every tick, synced or not. With currentSkip at 0
            // the tick syncs and the counter becomes 1. Ticks at 1 to 4 then skip, and the one
            // that would reach 5 resets it to 0, so the next tick syncs. Before 20:00 the counter
            // is left where it was.
            if (DateTime.Now.Hour >= 20) {
                currentSkip++;
                if (currentSkip == this.synchSkipNumber) {
                    currentSkip = 0;
                }
            }
        }

        private static List<string> SyncTipiPortata(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.TipoPortataManager.GetUpdatable();
            // A null remote list leaves the local rows untouched. An empty list is not null, so
            // every local updatable row of this kind is removed. For a type the ids to remove are
            // returned, and Sync removes them after the entries of that kind.
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.TipoPortataManager.Get(objectToRequest);
                    // On a null answer nothing is added or updated, but the removal list below is
                    // still built from the same local and remote lists.
                    if (objects != null) {
                        List<DataAccess.Models.TipoPortata> localObjectToAdd = [];
                        List<DataAccess.Models.TipoPortata> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.TipoPortataManager.Add(localObjectToAdd);
                        DataAccess.Managers.TipoPortataManager.Update(localObjectToUpdate);
                    }
                }
                // Returned as strings; Sync removes them only after SyncPortate has run.
                return GetObjectsToDelete(localObjects, remoteObjects);
            }
            return [];
        }

        /// <summary>
        /// Same steps as SyncTipiPortata for TipoBevanda rows. Sync removes the returned ids after
        /// SyncBevande.
        /// </summary>
        private static List<string> SyncTipiBevanda(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.TipoBevandaManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.TipoBevandaManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.TipoBevanda> localObjectToAdd = [];
                        List<DataAccess.Models.TipoBevanda> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.TipoBevandaManager.Add(localObjectToAdd);
                        DataAccess.Managers.TipoBevandaManager.Update(localObjectToUpdate);
                    }
                }
                return GetObjectsToDelete(localObjects, remoteObjects);
            }
            return [];
        }

        /// <summary>
        /// Same steps for TipoPizza rows. Sync removes the returned ids after SyncPizze.
        /// </summary>
        private static List<string> SyncTipiPizza(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.TipoPizzaManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.TipoPizzaManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.TipoPizza> localObjectToAdd = [];
                        List<DataAccess.Models.TipoPizza> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.TipoPizzaManager.Add(localObjectToAdd);
                        DataAccess.Managers.TipoPizzaManager.Update(localObjectToUpdate);
                    }
                }
                return GetObjectsToDelete(localObjects, remoteObjects);
            }
            return [];
        }

        /// <summary>
        /// Unlike the SyncTipi methods, this removes the local rows missing from the remote list
        /// itself, right after adding and updating, instead of returning them. A null remote list
        /// leaves every local Portata row as it is.
        /// </summary>
        private static void SyncPortate(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.PortataManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.PortataManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.Portata> localObjectToAdd = [];
                        List<DataAccess.Models.Portata> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.PortataManager.Add(localObjectToAdd);
                        DataAccess.Managers.PortataManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.PortataManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        /// <summary>
        /// Same steps as SyncPortate for Bevanda rows, run between SyncTipiBevanda and the
        /// TipoBevanda removal.
        /// </summary>
        private static void SyncBevande(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.BevandaManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.BevandaManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.Bevanda> localObjectToAdd = [];
                        List<DataAccess.Models.Bevanda> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.BevandaManager.Add(localObjectToAdd);
                        DataAccess.Managers.BevandaManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.BevandaManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        /// <summary>
        /// Same steps for Pizza rows, run between SyncTipiPizza and the TipoPizza removal.
        /// </summary>
        private static void SyncPizze(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.PizzaManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.PizzaManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.Pizza> localObjectToAdd = [];
                        List<DataAccess.Models.Pizza> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.PizzaManager.Add(localObjectToAdd);
                        DataAccess.Managers.PizzaManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.PizzaManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        /// <summary>
        /// Same steps as SyncPortate for Ingrediente rows, which have no separate type list.
        /// </summary>
        private static void SyncIngredienti(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.IngredienteManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.IngredienteManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.Ingrediente> localObjectToAdd = [];
                        List<DataAccess.Models.Ingrediente> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.IngredienteManager.Add(localObjectToAdd);
                        DataAccess.Managers.IngredienteManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.IngredienteManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        /// <summary>
        /// Same steps for IngredientePizza rows.
        /// </summary>
        private static void SyncIngredientiPizze(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.IngredientePizzaManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.IngredientePizzaManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.IngredientePizza> localObjectToAdd = [];
                        List<DataAccess.Models.IngredientePizza> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.IngredientePizzaManager.Add(localObjectToAdd);
                        DataAccess.Managers.IngredientePizzaManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.IngredientePizzaManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        /// <summary>
        /// Same steps for Tavolo rows, the last kind in each tick.
        /// </summary>
        private static void SyncTavoli(List<UO> remoteObjects) {
            var localObjects = DataAccess.Managers.TavoloManager.GetUpdatable();
            if (remoteObjects != null) {
                GetObjectsToRequest(remoteObjects, localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest);
                if (objectToRequest.Count > 0) {
                    var objects = DataAccessManager.TavoloManager.Get(objectToRequest);
                    if (objects != null) {
                        List<DataAccess.Models.Tavolo> localObjectToAdd = [];
                        List<DataAccess.Models.Tavolo> localObjectToUpdate = [];
                        foreach (var o in objects) {
                            if (objectToAdd.Contains(o.I)) {
                                localObjectToAdd.Add(o.GetLocal());
                            } else if (objectToUpdate.Contains(o.I)) {
                                localObjectToUpdate.Add(o.GetLocal());
                            }
                        }
                        DataAccess.Managers.TavoloManager.Add(localObjectToAdd);
                        DataAccess.Managers.TavoloManager.Update(localObjectToUpdate);
                    }
                }
                DataAccess.Managers.TavoloManager.Remove(GetObjectsToDelete(localObjects, remoteObjects));
            }
        }

        private static void GetObjectsToRequest(List<UO> remoteObjects, List<UO> localObjects, out List<Guid> objectToAdd, out List<Guid> objectToUpdate, out List<Guid> objectToRequest) {
            objectToAdd = [];
            objectToUpdate = [];
            objectToRequest = [];
            // The out lists are assigned before this check, empty when remoteObjects is null, so
            // callers can read their Count without a null check.
            if (remoteObjects != null) {
                foreach (var remoteObject in remoteObjects) {
                    // SingleOrDefault throws when two local rows share an I; the exception reaches
                    // Sync's catch and the tick counts as failed. Each lookup scans the whole
                    // local list, so the cost grows with the product of both list sizes.
                    var localObject = localObjects.Where(o => o.I == remoteObject.I).SingleOrDefault();
                    if (localObject == null) {
                        objectToAdd.Add(remoteObject.I);
                        objectToRequest.Add(remoteObject.I);
                    } else if (TimeUtility.CompareDate(localObject.D, remoteObject.D) < 0) {
                        objectToUpdate.Add(remoteObject.I);
                        objectToRequest.Add(remoteObject.I);
                    }
                }
            }
        }

        private static List<string> GetObjectsToDelete(List<UO> localObjects, List<UO> remoteObjects) {
            List<string> objectToDelete = [];
            foreach (var localObject in localObjects) {
                var remoteObject = remoteObjects.Where(o => o.I == localObject.I).SingleOrDefault();
                if (remoteObject == null) {
                    objectToDelete.Add(localObject.I.ToString());
                }
            }
            return objectToDelete;
        }
        #endregion

        #region Eventi

        /// <summary>
        /// The three order buttons, tablet, cassa and banco open their window through
        /// NascondiFinestra, which fades this window out first.
        /// </summary>
        private void btnGestionePizze_Click(object sender, RoutedEventArgs e) {
            WndComandePizze wndComande = new WndComandePizze(this);
            NascondiFinestra(wndComande);
        }

        private void btnGestionePortate_Click(object sender, RoutedEventArgs e) {
            WndComandePortate wndComande = new WndComandePortate(this);
            NascondiFinestra(wndComande);
        }

        private void btnGestioneBevande_Click(object sender, RoutedEventArgs e) {
            WndComandeBevande wndComande = new WndComandeBevande(this);
            NascondiFinestra(wndComande);
        }

        private void btnAmministrazione_Click(object sender, RoutedEventArgs e) {
            this.Visibility = Visibility.Hidden;
            bool? returnValue = new WndImpostazioni().ShowDialog();
            // Only a false or null result shows the main window again and reloads the settings. On
            // true it stays hidden. The buttons are set again by the rule used at start, lock
            // included, because the settings dialog can change the pizzeria station's flag.
            if (returnValue == null || !returnValue.Value) {
                // The empty catch ignores any error from reloading the settings or the labels. The
                // window stays visible with whatever state it reached.
                try {
                    this.Visibility = Visibility.Visible;
                    SettingsManager.ResetImpostazioni();
                    this.InizializzaStringhe();
                } catch { }
            }
        }

        private void btnTablet_Click(object sender, RoutedEventArgs e) {
            WndTablet tablet = new WndTablet(false);
            NascondiFinestra(tablet);
        }

        private void btnEsci_Click(object sender, RoutedEventArgs e) {
            Application.Current.Shutdown();
        }

        private void btnCassa_Click(object sender, RoutedEventArgs e) {
            WndCassa wndCassa = new WndCassa();
            NascondiFinestra(wndCassa);
        }

        private void btnBanco_Click(object sender, RoutedEventArgs e) {
            Presentation.Banco.WndBanco wndBanco = new WndBanco();
            NascondiFinestra(wndBanco);
        }

        /// <summary>
        /// Same return rule as the settings dialog, but without reloading settings: a true result
        /// leaves this window hidden.
        /// </summary>
        private void btnMenu_Click(object sender, RoutedEventArgs e) {
            this.Visibility = Visibility.Hidden;
            bool? returnValue = new WndMenu().ShowDialog();
            if (returnValue == null || !returnValue.Value) {
                try {
                    this.Visibility = Visibility.Visible;
                } catch { }
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e) {
            // UseShellExecute is needed to open a URL with its default handler. .NET Core defaults
            // it to false and would try to run the text as an executable.
            ProcessStartInfo startInfo = new ProcessStartInfo(Strings.UrlGuida) { UseShellExecute = true };
            Process.Start(startInfo);
        }

        private void btnStatistiche_Click(object sender, RoutedEventArgs e) {
            this.Visibility = Visibility.Hidden;
            bool? returnValue = new WndStatistiche().ShowDialog();
            if (returnValue == null || !returnValue.Value) {
                try {
                    this.Visibility = Visibility.Visible;
                } catch { }
            }
        }

        private void btnMagazzino_Click(object sender, RoutedEventArgs e) {
            this.Visibility = Visibility.Hidden;
            bool? returnValue = new WndMagazzinoPrincipale().ShowDialog();
            if (returnValue == null || !returnValue.Value) {
                try {
                    this.Visibility = Visibility.Visible;
                } catch { }
            }
        }

        private void btnRichiediAssistenza_Click(object sender, RoutedEventArgs e) {
            // The mailto link goes to the shell, which opens the default mail client with the
            // RichiediAssistenza resource text as subject.
            ProcessStartInfo startInfo = new ProcessStartInfo("mailto:support@helpdesk.example?subject=" + Strings.RichiediAssistenza) { UseShellExecute = true };
            Process.Start(startInfo);
        }
        private void btnAccount_Click(object sender, RoutedEventArgs e) {
            this.Visibility = Visibility.Hidden;
            // WndAccount gets the day count read at startup.
            bool? returnValue = new WndAccount(GiorniAllaScadenza).ShowDialog();
            if (returnValue == null || !returnValue.Value) {
                try {
                    this.Visibility = Visibility.Visible;
                } catch { }
            }
        }

        #endregion

        #region distruzione
        /// <summary>
        /// Disposing the timer stops future Sync callbacks; a callback already running is not
        /// waited for.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (tmrUpdate != null) {
                    tmrUpdate.Dispose();
                }
            }
        }
        #endregion

        #region Chiamata finestra
        /// <summary>
        /// Holds the handler last attached to FadeOut's Completed, so the next NascondiFinestra
        /// call can detach it by the same reference before attaching a new one.
        /// </summary>
        private event EventHandler closeWindow;

        /// <summary>
        /// Starts FadeOut on this window and returns at once; the child window appears only when
        /// the animation completes.
        /// </summary>
        private void NascondiFinestra(Window window) {
            //Estraggo l'animazione di uscita
            Storyboard sb = FindResource("FadeOut") as Storyboard;
            //Pulisco l'eventhandler per evitare che richiamandolo successivamente non venga lanciato il vecchio evento
            sb.Completed -= closeWindow;
            // The handler shows the child modally, and only after it closes, however it was closed,
            // does it dispose the child (stopping its timer), make the main window visible and fade
            // it back in. FadeOut leaves Opacity at 0, so FadeIn is what makes the window visible again.
            closeWindow = new EventHandler(delegate (Object sender1, EventArgs e1)
            {
                this.Visibility = Visibility.Hidden;
                // ShowDialog blocks this handler until the child closes, while Sync ticks keep
                // running on the timer thread.
                window.ShowDialog();
                (window as IDisposable)?.Dispose();
                this.Visibility = Visibility.Visible;
                Storyboard openSB = FindResource("FadeIn") as Storyboard;
                Storyboard.SetTarget(openSB, this);
                openSB.Begin();
                // A full garbage collection runs on the UI thread after each child window has been
                // disposed.
                GC.Collect();
            });
            sb.Completed += closeWindow;
            Storyboard.SetTarget(sb, this);
            sb.Begin();
        }

        #endregion

        /// <summary>
        /// Locking and unlocking both need a login for the user id already in use. A login for
        /// another user, or a cancelled one, changes nothing and shows no message.
        /// </summary>
        private void bntBloccaInterfaccia_Click(object sender, RoutedEventArgs e) {
            WndLogin wndLogin = new WndLogin(true);
            if (wndLogin.ShowDialog().Value) {
                if (wndLogin.IdUtente == SettingsManager.IdUtente) {
                    if (SettingsManager.BloccaInterfacciaSetting.BloccaInterfaccia) {
                        SettingsManager.BloccaInterfacciaSetting.BloccaInterfaccia = false;
                        // The lock state is saved as its ToString text, then the labels and
                        // buttons are rebuilt so every button shows again.
                        LocalSettings.Default.BloccaInterfaccia = SettingsManager.BloccaInterfacciaSetting.ToString();
                        LocalSettings.Default.Save();
                        this.InizializzaStringhe();
                    } else {
                        // Locking goes through WndBloccaInterfaccia, and the window is refreshed
                        // only when that dialog returns true.
                        if (new WndBloccaInterfaccia().ShowDialog().Value) {
                            this.InizializzaStringhe();
                        }
                    }
                }
            }
        }
    }
}
