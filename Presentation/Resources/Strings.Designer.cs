namespace Presentation.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Presentation.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando la classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilita coperto.
        /// </summary>
        public static string AbilitaCoperto {
            get {
                return ResourceManager.GetString("AbilitaCoperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilita servizio.
        /// </summary>
        public static string AbilitaServizio {
            get {
                return ResourceManager.GetString("AbilitaServizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun account trovato per questa email.
        /// </summary>
        public static string AccountNonTrovatoPerEmail {
            get {
                return ResourceManager.GetString("AccountNonTrovatoPerEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiorna.
        /// </summary>
        public static string Aggiorna {
            get {
                return ResourceManager.GetString("Aggiorna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi sconto.
        /// </summary>
        public static string AggiungiSconto {
            get {
                return ResourceManager.GetString("AggiungiSconto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi sovrapprezzo.
        /// </summary>
        public static string AggiungiSovrapprezzo {
            get {
                return ResourceManager.GetString("AggiungiSovrapprezzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attenzione.
        /// </summary>
        public static string Attenzione {
            get {
                return ResourceManager.GetString("Attenzione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande.
        /// </summary>
        public static string Bevande {
            get {
                return ResourceManager.GetString("Bevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Blocca interfaccia.
        /// </summary>
        public static string BloccaInterfaccia {
            get {
                return ResourceManager.GetString("BloccaInterfaccia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla.
        /// </summary>
        public static string BtnAnnulla {
            get {
                return ResourceManager.GetString("BtnAnnulla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla evasione.
        /// </summary>
        public static string BtnAnnullaEvasioneComanda {
            get {
                return ResourceManager.GetString("BtnAnnullaEvasioneComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Apri.
        /// </summary>
        public static string BtnApri {
            get {
                return ResourceManager.GetString("BtnApri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Carica magazzino.
        /// </summary>
        public static string BtnCaricaMagazzino {
            get {
                return ResourceManager.GetString("BtnCaricaMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma.
        /// </summary>
        public static string BtnConferma {
            get {
                return ResourceManager.GetString("BtnConferma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elimina.
        /// </summary>
        public static string BtnElimina {
            get {
                return ResourceManager.GetString("BtnElimina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elimina foto.
        /// </summary>
        public static string BtnEliminaFoto {
            get {
                return ResourceManager.GetString("BtnEliminaFoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Evadi comanda.
        /// </summary>
        public static string BtnEvadiComanda {
            get {
                return ResourceManager.GetString("BtnEvadiComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Evadi selezionati.
        /// </summary>
        public static string BtnEvadiComandaParziale {
            get {
                return ResourceManager.GetString("BtnEvadiComandaParziale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Fine.
        /// </summary>
        public static string BtnFinito {
            get {
                return ResourceManager.GetString("BtnFinito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modifica.
        /// </summary>
        public static string BtnModifica {
            get {
                return ResourceManager.GetString("BtnModifica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuovo.
        /// </summary>
        public static string BtnNuovo {
            get {
                return ResourceManager.GetString("BtnNuovo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a OK.
        /// </summary>
        public static string BtnOk {
            get {
                return ResourceManager.GetString("BtnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova ordinazione.
        /// </summary>
        public static string BtnOrdinazione {
            get {
                return ResourceManager.GetString("BtnOrdinazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salva.
        /// </summary>
        public static string BtnSalva {
            get {
                return ResourceManager.GetString("BtnSalva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scarica magazzino.
        /// </summary>
        public static string BtnScaricaMagazzino {
            get {
                return ResourceManager.GetString("BtnScaricaMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona foto.
        /// </summary>
        public static string BtnSelezionaFoto {
            get {
                return ResourceManager.GetString("BtnSelezionaFoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa comanda.
        /// </summary>
        public static string BtnStampaComanda {
            get {
                return ResourceManager.GetString("BtnStampaComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cameriere:.
        /// </summary>
        public static string Cameriere {
            get {
                return ResourceManager.GetString("Cameriere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gestisci in magazzino.
        /// </summary>
        public static string ChkGestisciInMagazzino {
            get {
                return ResourceManager.GetString("ChkGestisciInMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comande effettuate: .
        /// </summary>
        public static string ComandeEffettuate {
            get {
                return ResourceManager.GetString("ComandeEffettuate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma.
        /// </summary>
        public static string Conferma {
            get {
                return ResourceManager.GetString("Conferma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annullare la comanda in corso?.
        /// </summary>
        public static string ConfermaAnnullamentoComanda {
            get {
                return ResourceManager.GetString("ConfermaAnnullamentoComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare definitivamente il conto?.
        /// </summary>
        public static string ConfermaCancellazioneConto {
            get {
                return ResourceManager.GetString("ConfermaCancellazioneConto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare tutte le statistiche?.
        /// </summary>
        public static string ConfermaCancellazioneStatistiche {
            get {
                return ResourceManager.GetString("ConfermaCancellazioneStatistiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare l'elemento selezionato?.
        /// </summary>
        public static string ConfermaEliminazione {
            get {
                return ResourceManager.GetString("ConfermaEliminazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare la bevanda dalla comanda?.
        /// </summary>
        public static string ConfermaEliminazioneComandaBevanda {
            get {
                return ResourceManager.GetString("ConfermaEliminazioneComandaBevanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare la pizza dalla comanda?.
        /// </summary>
        public static string ConfermaEliminazioneComandaPizza {
            get {
                return ResourceManager.GetString("ConfermaEliminazioneComandaPizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eliminare la portata dalla comanda?.
        /// </summary>
        public static string ConfermaEliminazioneComandaPortata {
            get {
                return ResourceManager.GetString("ConfermaEliminazioneComandaPortata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scollegare il dispositivo?.
        /// </summary>
        public static string ConfermaScollegaDispositivo {
            get {
                return ResourceManager.GetString("ConfermaScollegaDispositivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conti saldati: .
        /// </summary>
        public static string ContiSaldati {
            get {
                return ResourceManager.GetString("ContiSaldati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti: .
        /// </summary>
        public static string CopertiEffettuati {
            get {
                return ResourceManager.GetString("CopertiEffettuati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Costo del coperto non valido.
        /// </summary>
        public static string CostoCopertoNonValido {
            get {
                return ResourceManager.GetString("CostoCopertoNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Costo non valido.
        /// </summary>
        public static string CostoNonValido {
            get {
                return ResourceManager.GetString("CostoNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a {0:dd/MM/yyyy HH:mm}.
        /// </summary>
        public static string DateFormat {
            get {
                return ResourceManager.GetString("DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La descrizione dell'ingrediente è obbligatoria.
        /// </summary>
        public static string DescrizioneIngredienteObbligatoria {
            get {
                return ResourceManager.GetString("DescrizioneIngredienteObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La descrizione del sovrapprezzo è obbligatoria.
        /// </summary>
        public static string DescrizioneSovrapprezzoObbligatoria {
            get {
                return ResourceManager.GetString("DescrizioneSovrapprezzoObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La descrizione del tipo bevanda è obbligatoria.
        /// </summary>
        public static string DescrizioneTipoBevandaObbligatoria {
            get {
                return ResourceManager.GetString("DescrizioneTipoBevandaObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La descrizione del tipo pizza è obbligatoria.
        /// </summary>
        public static string DescrizioneTipoPizzaObbligatoria {
            get {
                return ResourceManager.GetString("DescrizioneTipoPizzaObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La descrizione del tipo portata è obbligatoria.
        /// </summary>
        public static string DescrizioneTipoPortataObbligatoria {
            get {
                return ResourceManager.GetString("DescrizioneTipoPortataObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Id dispositivo.
        /// </summary>
        public static string DeviceId {
            get {
                return ResourceManager.GetString("DeviceId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome dispositivo.
        /// </summary>
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo dispositivo.
        /// </summary>
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dimensione caratteri non valida.
        /// </summary>
        public static string DimensioneCaratteriNonValida {
            get {
                return ResourceManager.GetString("DimensioneCaratteriNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dispositivi connessi.
        /// </summary>
        public static string DispositiviConnessi {
            get {
                return ResourceManager.GetString("DispositiviConnessi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questo dispositivo è stato scollegato. Accedi di nuovo..
        /// </summary>
        public static string DispositivoDisconnesso {
            get {
                return ResourceManager.GetString("DispositivoDisconnesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attivo.
        /// </summary>
        public static string DtgAttivo {
            get {
                return ResourceManager.GetString("DtgAttivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Carica.
        /// </summary>
        public static string DtgCarica {
            get {
                return ResourceManager.GetString("DtgCarica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrizione.
        /// </summary>
        public static string DtgDescrizione {
            get {
                return ResourceManager.GetString("DtgDescrizione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gestisci in magazzino.
        /// </summary>
        public static string DtgGestisciInMagazzino {
            get {
                return ResourceManager.GetString("DtgGestisciInMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giacenza.
        /// </summary>
        public static string DtgGiacenzaMagazzino {
            get {
                return ResourceManager.GetString("DtgGiacenzaMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome.
        /// </summary>
        public static string DtgNome {
            get {
                return ResourceManager.GetString("DtgNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scarica.
        /// </summary>
        public static string DtgScarica {
            get {
                return ResourceManager.GetString("DtgScarica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elimina conto.
        /// </summary>
        public static string EliminaConto {
            get {
                return ResourceManager.GetString("EliminaConto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elimina logo.
        /// </summary>
        public static string EliminaLogo {
            get {
                return ResourceManager.GetString("EliminaLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email per gli avvisi di magazzino non valida.
        /// </summary>
        public static string EmailMagazzinoNonValida {
            get {
                return ResourceManager.GetString("EmailMagazzinoNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email per gli avvisi di magazzino obbligatoria.
        /// </summary>
        public static string EmailMagazzinoObbligatoria {
            get {
                return ResourceManager.GetString("EmailMagazzinoObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email non valida.
        /// </summary>
        public static string EmailNonValida {
            get {
                return ResourceManager.GetString("EmailNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a L'email è obbligatoria.
        /// </summary>
        public static string EmailObbligatoria {
            get {
                return ResourceManager.GetString("EmailObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore di connessione al server. L'applicazione verrà chiusa..
        /// </summary>
        public static string ErroreConnessione {
            get {
                return ResourceManager.GetString("ErroreConnessione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giacenza di magazzino non valida.
        /// </summary>
        public static string GiacenzaMagazzinoNonValida {
            get {
                return ResourceManager.GetString("GiacenzaMagazzinoNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Già evasa.
        /// </summary>
        public static string GiaProcessata {
            get {
                return ResourceManager.GetString("GiaProcessata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni salvate con successo.
        /// </summary>
        public static string ImpostazioniSalvateConSuccesso {
            get {
                return ResourceManager.GetString("ImpostazioniSalvateConSuccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo attività.
        /// </summary>
        public static string IndirizzoAttivita {
            get {
                return ResourceManager.GetString("IndirizzoAttivita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Intestazione comanda.
        /// </summary>
        public static string IntestazioneComanda {
            get {
                return ResourceManager.GetString("IntestazioneComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Intestazione conto.
        /// </summary>
        public static string IntestazioneConto {
            get {
                return ResourceManager.GetString("IntestazioneConto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Costo.
        /// </summary>
        public static string LblCosto {
            get {
                return ResourceManager.GetString("LblCosto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrizione.
        /// </summary>
        public static string LblDescrizione {
            get {
                return ResourceManager.GetString("LblDescrizione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giacenza magazzino.
        /// </summary>
        public static string LblGiacenzaMagazzino {
            get {
                return ResourceManager.GetString("LblGiacenzaMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrizione.
        /// </summary>
        public static string LblHeaderDescrizione {
            get {
                return ResourceManager.GetString("LblHeaderDescrizione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Foto.
        /// </summary>
        public static string LblHeaderFoto {
            get {
                return ResourceManager.GetString("LblHeaderFoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome.
        /// </summary>
        public static string LblNome {
            get {
                return ResourceManager.GetString("LblNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero.
        /// </summary>
        public static string LblNumero {
            get {
                return ResourceManager.GetString("LblNumero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Soglia di avviso.
        /// </summary>
        public static string LblSogliaAlertMagazzino {
            get {
                return ResourceManager.GetString("LblSogliaAlertMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo bevanda.
        /// </summary>
        public static string LblTipoBevanda {
            get {
                return ResourceManager.GetString("LblTipoBevanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo pizza.
        /// </summary>
        public static string LblTipoPizza {
            get {
                return ResourceManager.GetString("LblTipoPizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo portata.
        /// </summary>
        public static string LblTipoPortata {
            get {
                return ResourceManager.GetString("LblTipoPortata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a A.
        /// </summary>
        public static string LetteraAsporto {
            get {
                return ResourceManager.GetString("LetteraAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La licenza scade tra .
        /// </summary>
        public static string LicenzaInScadenza1 {
            get {
                return ResourceManager.GetString("LicenzaInScadenza1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a  giorni. Rinnovala per continuare a usare il programma..
        /// </summary>
        public static string LicenzaInScadenza2 {
            get {
                return ResourceManager.GetString("LicenzaInScadenza2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La licenza è scaduta. L'applicazione verrà chiusa..
        /// </summary>
        public static string LicenzaScaduta {
            get {
                return ResourceManager.GetString("LicenzaScaduta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username o password non validi.
        /// </summary>
        public static string Login_CredenzialiNonValide {
            get {
                return ResourceManager.GetString("Login_CredenzialiNonValide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logo.
        /// </summary>
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione completata.
        /// </summary>
        public static string MessaggioCompletamentoRegistrazione {
            get {
                return ResourceManager.GetString("MessaggioCompletamentoRegistrazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dispositivi collegati a questo account.
        /// </summary>
        public static string MessaggioUtentiConnessi {
            get {
                return ResourceManager.GetString("MessaggioUtentiConnessi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a  min.
        /// </summary>
        public static string MinutiAbbreviati {
            get {
                return ResourceManager.GetString("MinutiAbbreviati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a N..
        /// </summary>
        public static string N_ {
            get {
                return ResourceManager.GetString("N_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome attività.
        /// </summary>
        public static string NomeAttivita {
            get {
                return ResourceManager.GetString("NomeAttivita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il nome della bevanda è obbligatorio.
        /// </summary>
        public static string NomeBevandaObbligatorio {
            get {
                return ResourceManager.GetString("NomeBevandaObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il nome della pizza è obbligatorio.
        /// </summary>
        public static string NomePizzaObbligatorio {
            get {
                return ResourceManager.GetString("NomePizzaObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il nome della portata è obbligatorio.
        /// </summary>
        public static string NomePortataObbligatorio {
            get {
                return ResourceManager.GetString("NomePortataObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero copie.
        /// </summary>
        public static string NumeroCopie {
            get {
                return ResourceManager.GetString("NumeroCopie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Una comanda da asporto non ha numero di tavolo.
        /// </summary>
        public static string NumeroTavoloDaComandaAsporto {
            get {
                return ResourceManager.GetString("NumeroTavoloDaComandaAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero tavolo non valido.
        /// </summary>
        public static string NumeroTavoloNonValido {
            get {
                return ResourceManager.GetString("NumeroTavoloNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La password non può contenere spazi.
        /// </summary>
        public static string PasswordContieneSpazi {
            get {
                return ResourceManager.GetString("PasswordContieneSpazi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password modificata. Accedi di nuovo..
        /// </summary>
        public static string PasswordModificataConSuccesso {
            get {
                return ResourceManager.GetString("PasswordModificataConSuccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Le password non corrispondono.
        /// </summary>
        public static string PasswordNonCorrispondenti {
            get {
                return ResourceManager.GetString("PasswordNonCorrispondenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La password è obbligatoria.
        /// </summary>
        public static string PasswordObbligatoria {
            get {
                return ResourceManager.GetString("PasswordObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password reimpostata: controlla la tua email.
        /// </summary>
        public static string PasswordReimpostataConSuccesso {
            get {
                return ResourceManager.GetString("PasswordReimpostataConSuccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La password deve avere almeno 4 caratteri.
        /// </summary>
        public static string PasswordTroppoCorta {
            get {
                return ResourceManager.GetString("PasswordTroppoCorta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La vecchia password non è corretta.
        /// </summary>
        public static string PasswordVecchiaSbagliata {
            get {
                return ResourceManager.GetString("PasswordVecchiaSbagliata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a %.
        /// </summary>
        public static string Percentuale {
            get {
                return ResourceManager.GetString("Percentuale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizza 1.
        /// </summary>
        public static string Pizza1 {
            get {
                return ResourceManager.GetString("Pizza1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizza 2.
        /// </summary>
        public static string Pizza2 {
            get {
                return ResourceManager.GetString("Pizza2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizza 2 gusti.
        /// </summary>
        public static string Pizza2Gusti {
            get {
                return ResourceManager.GetString("Pizza2Gusti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Baby.
        /// </summary>
        public static string PizzaBaby {
            get {
                return ResourceManager.GetString("PizzaBaby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizze.
        /// </summary>
        public static string Pizze {
            get {
                return ResourceManager.GetString("Pizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate.
        /// </summary>
        public static string Portate {
            get {
                return ResourceManager.GetString("Portate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La quantità non è valida.
        /// </summary>
        public static string QuantitaNonValida {
            get {
                return ResourceManager.GetString("QuantitaNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Richiedi assistenza.
        /// </summary>
        public static string RichiediAssistenza {
            get {
                return ResourceManager.GetString("RichiediAssistenza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimuovi sconto.
        /// </summary>
        public static string RimuoviSconto {
            get {
                return ResourceManager.GetString("RimuoviSconto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimuovi sovrapprezzo.
        /// </summary>
        public static string RimuoviSovrapprezzo {
            get {
                return ResourceManager.GetString("RimuoviSovrapprezzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rinnova.
        /// </summary>
        public static string Rinnova {
            get {
                return ResourceManager.GetString("Rinnova", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripristina conti.
        /// </summary>
        public static string RipristinaConti {
            get {
                return ResourceManager.GetString("RipristinaConti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sblocca interfaccia.
        /// </summary>
        public static string SbloccaInterfaccia {
            get {
                return ResourceManager.GetString("SbloccaInterfaccia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scadenza licenza: .
        /// </summary>
        public static string ScadenzaLicenza {
            get {
                return ResourceManager.GetString("ScadenzaLicenza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scollega.
        /// </summary>
        public static string Scollega {
            get {
                return ResourceManager.GetString("Scollega", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto.
        /// </summary>
        public static string Sconto {
            get {
                return ResourceManager.GetString("Sconto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto non valido (1-100).
        /// </summary>
        public static string ScontoNonValido {
            get {
                return ResourceManager.GetString("ScontoNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona le interfacce da bloccare.
        /// </summary>
        public static string SelezionaInterfacceDaBloccare {
            get {
                return ResourceManager.GetString("SelezionaInterfacceDaBloccare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona logo.
        /// </summary>
        public static string SelezionaLogo {
            get {
                return ResourceManager.GetString("SelezionaLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Selezionare entrambe le pizze.
        /// </summary>
        public static string Selezionare2Pizza {
            get {
                return ResourceManager.GetString("Selezionare2Pizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Senza:.
        /// </summary>
        public static string Senza {
            get {
                return ResourceManager.GetString("Senza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Soglia di avviso non valida.
        /// </summary>
        public static string SogliaAlertMagazzinoNonValida {
            get {
                return ResourceManager.GetString("SogliaAlertMagazzinoNonValida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Solo ordinazioni.
        /// </summary>
        public static string SoloOrdinazioni {
            get {
                return ResourceManager.GetString("SoloOrdinazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sovrapprezzo.
        /// </summary>
        public static string Sovrapprezzo {
            get {
                return ResourceManager.GetString("Sovrapprezzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sovrapprezzo non valido.
        /// </summary>
        public static string SovrapprezzoNonValido {
            get {
                return ResourceManager.GetString("SovrapprezzoNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Percentuale.
        /// </summary>
        public static string SovrapprezzoPercentuale {
            get {
                return ResourceManager.GetString("SovrapprezzoPercentuale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Per coperto.
        /// </summary>
        public static string SovrapprezzoPerCoperto {
            get {
                return ResourceManager.GetString("SovrapprezzoPerCoperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Importo fisso.
        /// </summary>
        public static string SovrapprezzoSecco {
            get {
                return ResourceManager.GetString("SovrapprezzoSecco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa automatica.
        /// </summary>
        public static string StampaAutomatica {
            get {
                return ResourceManager.GetString("StampaAutomatica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa in.
        /// </summary>
        public static string StampaIn {
            get {
                return ResourceManager.GetString("StampaIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampante bevande.
        /// </summary>
        public static string StampanteBevande {
            get {
                return ResourceManager.GetString("StampanteBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampante cassa.
        /// </summary>
        public static string StampanteCassa {
            get {
                return ResourceManager.GetString("StampanteCassa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampante pizze.
        /// </summary>
        public static string StampantePizze {
            get {
                return ResourceManager.GetString("StampantePizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampante portate.
        /// </summary>
        public static string StampantePortate {
            get {
                return ResourceManager.GetString("StampantePortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampanti.
        /// </summary>
        public static string Stampanti {
            get {
                return ResourceManager.GetString("Stampanti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono attività.
        /// </summary>
        public static string TelefonoAttivita {
            get {
                return ResourceManager.GetString("TelefonoAttivita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il tipo della bevanda è obbligatorio.
        /// </summary>
        public static string TipoBevandaObbligatorio {
            get {
                return ResourceManager.GetString("TipoBevandaObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il tipo della pizza è obbligatorio.
        /// </summary>
        public static string TipoPizzaObbligatorio {
            get {
                return ResourceManager.GetString("TipoPizzaObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il tipo della portata è obbligatorio.
        /// </summary>
        public static string TipoPortataObbligatorio {
            get {
                return ResourceManager.GetString("TipoPortataObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conti aperti.
        /// </summary>
        public static string UcContiApertiLblContiAperti {
            get {
                return ResourceManager.GetString("UcContiApertiLblContiAperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ultimo accesso.
        /// </summary>
        public static string UltimoAccesso {
            get {
                return ResourceManager.GetString("UltimoAccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a https://www.example.com/acquista.
        /// </summary>
        public static string UrlAcquisto {
            get {
                return ResourceManager.GetString("UrlAcquisto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a https://www.example.com/guida.
        /// </summary>
        public static string UrlGuida {
            get {
                return ResourceManager.GetString("UrlGuida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a https://www.example.com.
        /// </summary>
        public static string UrlSito {
            get {
                return ResourceManager.GetString("UrlSito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Uscita.
        /// </summary>
        public static string Uscita {
            get {
                return ResourceManager.GetString("Uscita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Usc..
        /// </summary>
        public static string UscitaHeader {
            get {
                return ResourceManager.GetString("UscitaHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lo username non può contenere spazi.
        /// </summary>
        public static string UsernameContieneSpazi {
            get {
                return ResourceManager.GetString("UsernameContieneSpazi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lo username è obbligatorio.
        /// </summary>
        public static string UsernameObbligatorio {
            get {
                return ResourceManager.GetString("UsernameObbligatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username o email già in uso.
        /// </summary>
        public static string UsernameOEmailGiaInUso {
            get {
                return ResourceManager.GetString("UsernameOEmailGiaInUso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrizione.
        /// </summary>
        public static string UtilityPrint_Print_HeaderDescrizione {
            get {
                return ResourceManager.GetString("UtilityPrint_Print_HeaderDescrizione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Q.tà.
        /// </summary>
        public static string UtilityPrint_Print_HeaderQuantita {
            get {
                return ResourceManager.GetString("UtilityPrint_Print_HeaderQuantita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale.
        /// </summary>
        public static string UtilityPrint_Print_HeaderTotale {
            get {
                return ResourceManager.GetString("UtilityPrint_Print_HeaderTotale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Asporto per:.
        /// </summary>
        public static string UtilityPrint_PrintComanda_AsportoPer {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintComanda_AsportoPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comanda N. .
        /// </summary>
        public static string UtilityPrint_PrintComanda_ComandaN {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintComanda_ComandaN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tavolo N. .
        /// </summary>
        public static string UtilityPrint_PrintComanda_TavoloN {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintComanda_TavoloN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperto.
        /// </summary>
        public static string UtilityPrint_PrintConto_Coperto {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintConto_Coperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Servizio.
        /// </summary>
        public static string UtilityPrint_PrintConto_Servizio {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintConto_Servizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale.
        /// </summary>
        public static string UtilityPrint_PrintConto_Totale {
            get {
                return ResourceManager.GetString("UtilityPrint_PrintConto_Totale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La valuta è obbligatoria.
        /// </summary>
        public static string ValutaObbligatoria {
            get {
                return ResourceManager.GetString("ValutaObbligatoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visibile al cliente.
        /// </summary>
        public static string VisibileACliente {
            get {
                return ResourceManager.GetString("VisibileACliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modifica password.
        /// </summary>
        public static string WndAmministrazione_Account_BtnModificaPassword {
            get {
                return ResourceManager.GetString("WndAmministrazione_Account_BtnModificaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova password.
        /// </summary>
        public static string WndAmministrazione_Account_LblNuovaPassword {
            get {
                return ResourceManager.GetString("WndAmministrazione_Account_LblNuovaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripeti nuova password.
        /// </summary>
        public static string WndAmministrazione_Account_LblRipetiNuovaPassword {
            get {
                return ResourceManager.GetString("WndAmministrazione_Account_LblRipetiNuovaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Vecchia password.
        /// </summary>
        public static string WndAmministrazione_Account_LblVecchiaPassword {
            get {
                return ResourceManager.GetString("WndAmministrazione_Account_LblVecchiaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripristina.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_BtnRipristinaImpostazioni {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_BtnRipristinaImpostazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salva impostazioni.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_BtnSalvaImpostazioni {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_BtnSalvaImpostazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilita postazione pizzeria.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkAbilitaPostazionePizzeria {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkAbilitaPostazionePizzeria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Suono per nuove comande bevande.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkAbilitaSuoniBevande {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkAbilitaSuoniBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Suono per nuove comande pizze.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkAbilitaSuoniPizze {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkAbilitaSuoniPizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Suono per nuove comande portate.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkAbilitaSuoniPortate {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkAbilitaSuoniPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Avviso via email per scorte basse.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkAlertEmail {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkAlertEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scala il costo degli ingredienti rimossi.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkScalaCostoIngrediente {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkScalaCostoIngrediente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa comande bevande.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkStampaBevande {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkStampaBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa comande pizze.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkStampaPizze {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkStampaPizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa comande portate.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkStampaPortate {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkStampaPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visualizza nome dei tavoli.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_ChkVisualizzaNomeTavoli {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_ChkVisualizzaNomeTavoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Costo coperto.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_LblCostoCoperto {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_LblCostoCoperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dimensione caratteri.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_LblDimensioneCaratteri {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_LblDimensioneCaratteri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo email.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_LblIndirizziEmail {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_LblIndirizziEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto pizza baby.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_LblScontoPizzaBaby {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_LblScontoPizzaBaby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valuta.
        /// </summary>
        public static string WndAmministrazione_Impostazioni_LblValuta {
            get {
                return ResourceManager.GetString("WndAmministrazione_Impostazioni_LblValuta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Anno.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblAnno {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblAnno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giorno.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblGiorno {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblGiorno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi.
        /// </summary>
        public static string WndAmministrazione_Statistiche_lblGrbIncassi {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_lblGrbIncassi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande consumate.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblGrpBevandeConsumate {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblGrpBevandeConsumate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizze consumate.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblGrpPizzeConsumate {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblGrpPizzeConsumate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate consumate.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblGrpPortateConsumate {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblGrpPortateConsumate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi asporto.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblIncassiAsporto {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblIncassiAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi banco.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblIncassiBanco {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblIncassiBanco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi tavoli.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblIncassiTavoli {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblIncassiTavoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi totali.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblIncassiTotali {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblIncassiTotali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mese.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblMese {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblMese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero comande.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblNumeroComande {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblNumeroComande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero conti.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblNumeroConti {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblNumeroConti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti:.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblNumeroCoperti {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblNumeroCoperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconti.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblSconti {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblSconti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sovrapprezzi.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LblSovrapprezzi {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LblSovrapprezzi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giorni.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnrGiorni {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnrGiorni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mesi.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnrMesi {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnrMesi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnrYCoperti {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnrYCoperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi ({0}).
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnrYIncassi {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnrYIncassi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Asporto.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnsAsporto {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnsAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Banco.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnsBanco {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnsBanco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnsIncassi {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnsIncassi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tavoli.
        /// </summary>
        public static string WndAmministrazione_Statistiche_LnsTavoli {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_LnsTavoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti.
        /// </summary>
        public static string WndAmministrazione_Statistiche_PltStatisticheCoperti_Title {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_PltStatisticheCoperti_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Incassi.
        /// </summary>
        public static string WndAmministrazione_Statistiche_PltStatisticheIncassi_Title {
            get {
                return ResourceManager.GetString("WndAmministrazione_Statistiche_PltStatisticheIncassi_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamento.
        /// </summary>
        public static string WndAmministrazioneHeaderAbbonamento {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderAbbonamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande.
        /// </summary>
        public static string WndAmministrazioneHeaderBevande {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperto e servizio.
        /// </summary>
        public static string WndAmministrazioneHeaderCopertoServizio {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderCopertoServizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Magazzino.
        /// </summary>
        public static string WndAmministrazioneHeaderMagazzino {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modifica password.
        /// </summary>
        public static string WndAmministrazioneHeaderModificaPassword {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderModificaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate.
        /// </summary>
        public static string WndAmministrazioneHeaderPortate {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampe.
        /// </summary>
        public static string WndAmministrazioneHeaderStampe {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderStampe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Suoni.
        /// </summary>
        public static string WndAmministrazioneHeaderSuoni {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderSuoni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Varie.
        /// </summary>
        public static string WndAmministrazioneHeaderVarie {
            get {
                return ResourceManager.GetString("WndAmministrazioneHeaderVarie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Account.
        /// </summary>
        public static string WndAmministrazioneTbiAccount {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni.
        /// </summary>
        public static string WndAmministrazioneTbiImpostazioni {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiImpostazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Magazzino.
        /// </summary>
        public static string WndAmministrazioneTbiMagazzino {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiMagazzino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Statistiche.
        /// </summary>
        public static string WndAmministrazioneTbiStatistiche {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiStatistiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annuali.
        /// </summary>
        public static string WndAmministrazioneTbiStatisticheAnnuali {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiStatisticheAnnuali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giornaliere.
        /// </summary>
        public static string WndAmministrazioneTbiStatisticheGiornaliere {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiStatisticheGiornaliere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mensili.
        /// </summary>
        public static string WndAmministrazioneTbiStatisticheMensili {
            get {
                return ResourceManager.GetString("WndAmministrazioneTbiStatisticheMensili", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Calcola resto.
        /// </summary>
        public static string WndBancoCalcolaResto {
            get {
                return ResourceManager.GetString("WndBancoCalcolaResto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contante.
        /// </summary>
        public static string WndBancoContante {
            get {
                return ResourceManager.GetString("WndBancoContante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Resto.
        /// </summary>
        public static string WndBancoResto {
            get {
                return ResourceManager.GetString("WndBancoResto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salda e stampa.
        /// </summary>
        public static string WndBancoSaldaEStampa {
            get {
                return ResourceManager.GetString("WndBancoSaldaEStampa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande.
        /// </summary>
        public static string WndComandeBevandeChkBevande {
            get {
                return ResourceManager.GetString("WndComandeBevandeChkBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conti.
        /// </summary>
        public static string WndComandeBevandeChkConto {
            get {
                return ResourceManager.GetString("WndComandeBevandeChkConto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizze.
        /// </summary>
        public static string WndComandePizzeChkPizze {
            get {
                return ResourceManager.GetString("WndComandePizzeChkPizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conti.
        /// </summary>
        public static string WndComandePortateChkConto {
            get {
                return ResourceManager.GetString("WndComandePortateChkConto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ingredienti.
        /// </summary>
        public static string WndComandePortateChkIngredienti {
            get {
                return ResourceManager.GetString("WndComandePortateChkIngredienti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate.
        /// </summary>
        public static string WndComandePortateChkPortate {
            get {
                return ResourceManager.GetString("WndComandePortateChkPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Confermi l'evasione della comanda?.
        /// </summary>
        public static string WndConfermaEvasioneComandaLblMessaggio {
            get {
                return ResourceManager.GetString("WndConfermaEvasioneComandaLblMessaggio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrati.
        /// </summary>
        public static string WndLoginBtnRegistra {
            get {
                return ResourceManager.GetString("WndLoginBtnRegistra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password dimenticata.
        /// </summary>
        public static string WndLoginBtnReimpostaPassword {
            get {
                return ResourceManager.GetString("WndLoginBtnReimpostaPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Memorizza credenziali.
        /// </summary>
        public static string WndLoginChkMemorizza {
            get {
                return ResourceManager.GetString("WndLoginChkMemorizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Maiuscolo attivato.
        /// </summary>
        public static string WndLoginLblMaiuscoloAttivato {
            get {
                return ResourceManager.GetString("WndLoginLblMaiuscoloAttivato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        public static string WndLoginLblPassword {
            get {
                return ResourceManager.GetString("WndLoginLblPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        public static string WndLoginLblUsername {
            get {
                return ResourceManager.GetString("WndLoginLblUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Banco.
        /// </summary>
        public static string WndMainWindowBtnBanco {
            get {
                return ResourceManager.GetString("WndMainWindowBtnBanco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cassa.
        /// </summary>
        public static string WndMainWindowBtnCassa {
            get {
                return ResourceManager.GetString("WndMainWindowBtnCassa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cucina.
        /// </summary>
        public static string WndMainWindowBtnCucina {
            get {
                return ResourceManager.GetString("WndMainWindowBtnCucina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Esci.
        /// </summary>
        public static string WndMainWindowBtnEsci {
            get {
                return ResourceManager.GetString("WndMainWindowBtnEsci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Guida.
        /// </summary>
        public static string WndMainWindowBtnHelp {
            get {
                return ResourceManager.GetString("WndMainWindowBtnHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Menu.
        /// </summary>
        public static string WndMainWindowBtnMenu {
            get {
                return ResourceManager.GetString("WndMainWindowBtnMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ordinazioni.
        /// </summary>
        public static string WndMainWindowBtnOrdinazioni {
            get {
                return ResourceManager.GetString("WndMainWindowBtnOrdinazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Piano bar.
        /// </summary>
        public static string WndMainWindowBtnPianoBar {
            get {
                return ResourceManager.GetString("WndMainWindowBtnPianoBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizzeria.
        /// </summary>
        public static string WndMainWindowBtnPizzeria {
            get {
                return ResourceManager.GetString("WndMainWindowBtnPizzeria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Asporto per.
        /// </summary>
        public static string WndMostraContoAsportoPer {
            get {
                return ResourceManager.GetString("WndMostraContoAsportoPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperto.
        /// </summary>
        public static string WndMostraContoCoperto {
            get {
                return ResourceManager.GetString("WndMostraContoCoperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a  - pagati.
        /// </summary>
        public static string WndMostraContoCopertoPagato {
            get {
                return ResourceManager.GetString("WndMostraContoCopertoPagato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla.
        /// </summary>
        public static string WndMostraContoLblAnnulla {
            get {
                return ResourceManager.GetString("WndMostraContoLblAnnulla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti da pagare.
        /// </summary>
        public static string WndMostraContoLblCoperti {
            get {
                return ResourceManager.GetString("WndMostraContoLblCoperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salda tutto.
        /// </summary>
        public static string WndMostraContoLblSaldaTutto {
            get {
                return ResourceManager.GetString("WndMostraContoLblSaldaTutto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Saldo parziale.
        /// </summary>
        public static string WndMostraContoLblSaldoParziale {
            get {
                return ResourceManager.GetString("WndMostraContoLblSaldoParziale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stampa.
        /// </summary>
        public static string WndMostraContoLblStampa {
            get {
                return ResourceManager.GetString("WndMostraContoLblStampa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a {0} - Pagato.
        /// </summary>
        public static string WndMostraContoPagato {
            get {
                return ResourceManager.GetString("WndMostraContoPagato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Residuo.
        /// </summary>
        public static string WndMostraContoResiduo {
            get {
                return ResourceManager.GetString("WndMostraContoResiduo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto.
        /// </summary>
        public static string WndMostraContoSconto {
            get {
                return ResourceManager.GetString("WndMostraContoSconto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Selezione: .
        /// </summary>
        public static string WndMostraContoSelezione {
            get {
                return ResourceManager.GetString("WndMostraContoSelezione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Servizio.
        /// </summary>
        public static string WndMostraContoServizio {
            get {
                return ResourceManager.GetString("WndMostraContoServizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sovrapprezzo.
        /// </summary>
        public static string WndMostraContoSovrapprezzo {
            get {
                return ResourceManager.GetString("WndMostraContoSovrapprezzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tavolo N. .
        /// </summary>
        public static string WndMostraContoTavoloN {
            get {
                return ResourceManager.GetString("WndMostraContoTavoloN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale.
        /// </summary>
        public static string WndMostraContoTot {
            get {
                return ResourceManager.GetString("WndMostraContoTot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quantità.
        /// </summary>
        public static string WndQuantitaLblQuantita {
            get {
                return ResourceManager.GetString("WndQuantitaLblQuantita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email.
        /// </summary>
        public static string WndRegistraLblEmail {
            get {
                return ResourceManager.GetString("WndRegistraLblEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        public static string WndRegistraLblPassword {
            get {
                return ResourceManager.GetString("WndRegistraLblPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripeti password.
        /// </summary>
        public static string WndRegistraLblRipetiPassword {
            get {
                return ResourceManager.GetString("WndRegistraLblRipetiPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        public static string WndRegistraLblUsername {
            get {
                return ResourceManager.GetString("WndRegistraLblUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserisci l'email dell'account:.
        /// </summary>
        public static string WndReimpostaPasswordLbl1 {
            get {
                return ResourceManager.GetString("WndReimpostaPasswordLbl1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a riceverai una nuova password.
        /// </summary>
        public static string WndReimpostaPasswordLbl2 {
            get {
                return ResourceManager.GetString("WndReimpostaPasswordLbl2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email.
        /// </summary>
        public static string WndReimpostaPasswordLbl3 {
            get {
                return ResourceManager.GetString("WndReimpostaPasswordLbl3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elimina statistiche.
        /// </summary>
        public static string WndStatisticheBtnEliminaStatistiche {
            get {
                return ResourceManager.GetString("WndStatisticheBtnEliminaStatistiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comanda N. .
        /// </summary>
        public static string WndTablet_GeneraOrdinazione_ComandaN {
            get {
                return ResourceManager.GetString("WndTablet_GeneraOrdinazione_ComandaN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale.
        /// </summary>
        public static string WndTablet_GeneraOrdinazione_Totale {
            get {
                return ResourceManager.GetString("WndTablet_GeneraOrdinazione_Totale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Asporto per: .
        /// </summary>
        public static string WndTablet_GeneraRiepilogo_AsportoPer {
            get {
                return ResourceManager.GetString("WndTablet_GeneraRiepilogo_AsportoPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a  - Coperti: .
        /// </summary>
        public static string WndTablet_GeneraRiepilogo_Coperti {
            get {
                return ResourceManager.GetString("WndTablet_GeneraRiepilogo_Coperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tavolo N. .
        /// </summary>
        public static string WndTablet_GeneraRiepilogo_TavoloN {
            get {
                return ResourceManager.GetString("WndTablet_GeneraRiepilogo_TavoloN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla comanda.
        /// </summary>
        public static string WndTabletBtnAnnullaComanda {
            get {
                return ResourceManager.GetString("WndTabletBtnAnnullaComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt; Pizze.
        /// </summary>
        public static string WndTabletBtnBevandePizza {
            get {
                return ResourceManager.GetString("WndTabletBtnBevandePizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt; Portate.
        /// </summary>
        public static string WndTabletBtnBevandePortate {
            get {
                return ResourceManager.GetString("WndTabletBtnBevandePortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Riepilogo &gt;.
        /// </summary>
        public static string WndTabletBtnBevandeRiepilogo {
            get {
                return ResourceManager.GetString("WndTabletBtnBevandeRiepilogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia comanda.
        /// </summary>
        public static string WndTabletBtnInviaComanda {
            get {
                return ResourceManager.GetString("WndTabletBtnInviaComanda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande &gt;.
        /// </summary>
        public static string WndTabletBtnPizzeBevande {
            get {
                return ResourceManager.GetString("WndTabletBtnPizzeBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt; Portate.
        /// </summary>
        public static string WndTabletBtnPizzePortate {
            get {
                return ResourceManager.GetString("WndTabletBtnPizzePortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande &gt;.
        /// </summary>
        public static string WndTabletBtnPortateBevande {
            get {
                return ResourceManager.GetString("WndTabletBtnPortateBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizze &gt;.
        /// </summary>
        public static string WndTabletBtnPortatePizza {
            get {
                return ResourceManager.GetString("WndTabletBtnPortatePizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt; Tavoli.
        /// </summary>
        public static string WndTabletBtnPortateTavoli {
            get {
                return ResourceManager.GetString("WndTabletBtnPortateTavoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt; Bevande.
        /// </summary>
        public static string WndTabletBtnRiepilogoBevande {
            get {
                return ResourceManager.GetString("WndTabletBtnRiepilogoBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate &gt;.
        /// </summary>
        public static string WndTabletBtnTavoliPortate {
            get {
                return ResourceManager.GetString("WndTabletBtnTavoliPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bevande.
        /// </summary>
        public static string WndTabletLblBevande {
            get {
                return ResourceManager.GetString("WndTabletLblBevande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Coperti.
        /// </summary>
        public static string WndTabletLblCoperti {
            get {
                return ResourceManager.GetString("WndTabletLblCoperti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo:.
        /// </summary>
        public static string WndTabletlblIndirizzoAsporto {
            get {
                return ResourceManager.GetString("WndTabletlblIndirizzoAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome cliente.
        /// </summary>
        public static string WndTabletlblNomeCliente {
            get {
                return ResourceManager.GetString("WndTabletlblNomeCliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ora:.
        /// </summary>
        public static string WndTabletlblOraAsporto {
            get {
                return ResourceManager.GetString("WndTabletlblOraAsporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pizze.
        /// </summary>
        public static string WndTabletLblPizze {
            get {
                return ResourceManager.GetString("WndTabletLblPizze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Portate.
        /// </summary>
        public static string WndTabletLblPortate {
            get {
                return ResourceManager.GetString("WndTabletLblPortate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Riepilogo.
        /// </summary>
        public static string WndTabletLblRiepilogo {
            get {
                return ResourceManager.GetString("WndTabletLblRiepilogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tavoli.
        /// </summary>
        public static string WndTabletLblTavoli {
            get {
                return ResourceManager.GetString("WndTabletLblTavoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono:.
        /// </summary>
        public static string WndTabletlblTelefonoAsporto {
            get {
                return ResourceManager.GetString("WndTabletlblTelefonoAsporto", resourceCulture);
            }
        }
    }
}
