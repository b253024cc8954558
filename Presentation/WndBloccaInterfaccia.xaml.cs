/*
 * Lets the user choose which areas of the application to lock, working on the shared
 * SettingsManager.BloccaInterfacciaSetting object. The constructor sets the captions, then ticks
 * each checkbox from the current lock flags. Confirm copies every checkbox back into that object,
 * switches the overall lock on, stores the object's text form in the local settings file and
 * closes with true. Cancel closes with false and leaves both the object and the file as they were.
 */
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System.Windows;

namespace Presentation
{
    /// <summary>
    /// Interaction logic for WndBloccaInterfaccia.xaml
    /// </summary>
    public partial class WndBloccaInterfaccia : Window
    {
        /// <summary>
        /// The order matters: InitializeComponent must run first, because the named controls used
        /// by the two setup methods do not exist before it.
        /// </summary>
        public WndBloccaInterfaccia()
        {
            InitializeComponent();

            InizializzaStringhe();
            // Because the flags are read each time the window is built, it always opens showing
            // the settings as last confirmed.
            PopolaForm();
        }


        /// <summary>
        /// In base alla lingua impostata, setto le label dei controlli al rispettivo valore
        /// </summary>
        private void InizializzaStringhe()
        {
            lblSelezionaInterfacceDaBloccare.Content = Strings.SelezionaInterfacceDaBloccare;
            chkAbilitaCucina.Content = Strings.WndMainWindowBtnCucina;
            chkAbilitaBevande.Content = Strings.WndMainWindowBtnPianoBar;
            chkAbilitaPizzeria.Content = Strings.WndMainWindowBtnPizzeria;
            chkAbilitaCassa.Content = Strings.WndMainWindowBtnCassa;
            chkAbilitaOrdinazioni.Content = Strings.WndMainWindowBtnOrdinazioni;
            chkAbilitaBanco.Content = Strings.WndMainWindowBtnBanco;
            chkAbilitaMenu.Content = Strings.WndMainWindowBtnMenu;
            // The last four captions reuse the administration tab titles, while the first seven
            // reuse the main window button texts.
            chkAbilitaStatistiche.Content = Strings.WndAmministrazioneTbiStatistiche;
            chkAbilitaMagazzino.Content = Strings.WndAmministrazioneTbiMagazzino;
            chkAbilitaImpostazioni.Content = Strings.WndAmministrazioneTbiImpostazioni;
            chkAbilitaAccount.Content = Strings.WndAmministrazioneTbiAccount;
        }


        /// <summary>
        /// Popolo la form in base ai settaggi correnti
        /// </summary>
        public void PopolaForm()
        {
            // A ticked box means the matching Blocca flag is true, so ticking an area locks it
            // rather than enabling it.
            chkAbilitaCucina.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaCucina;
            chkAbilitaBevande.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaBevande;
            chkAbilitaPizzeria.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaPizzeria;
            chkAbilitaCassa.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaCassa;
            chkAbilitaOrdinazioni.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni;
            chkAbilitaBanco.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaBanco;
            chkAbilitaMenu.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaMenu;
            chkAbilitaStatistiche.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaStatistiche;
            chkAbilitaMagazzino.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino;
            chkAbilitaImpostazioni.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaImpostazioni;
            chkAbilitaAccount.IsChecked = SettingsManager.BloccaInterfacciaSetting.BloccaAccount;
        }


        /// <summary>
        /// Chiude la finestra lasciando inalterato il valore all'intero del file di configurazione
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            // Nothing has been written back yet, so closing here discards any ticks the user
            // changed.
            ControlsUtility.ChiudiFinestra(this, false);
        }


        /// <summary>
        /// Gestisce il salvataggio dei settaggi per gestire il blocco delle interfacce
        /// </summary>
        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so .Value throws InvalidOperationException if a box is
            // ever left in the indeterminate third state.
            SettingsManager.BloccaInterfacciaSetting.BloccaCucina = chkAbilitaCucina.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaBevande = chkAbilitaBevande.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaPizzeria = chkAbilitaPizzeria.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaCassa = chkAbilitaCassa.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni = chkAbilitaOrdinazioni.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaBanco = chkAbilitaBanco.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaMenu = chkAbilitaMenu.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaStatistiche = chkAbilitaStatistiche.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino = chkAbilitaMagazzino.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaImpostazioni = chkAbilitaImpostazioni.IsChecked.Value;
            SettingsManager.BloccaInterfacciaSetting.BloccaAccount = chkAbilitaAccount.IsChecked.Value;
            // The overall lock is switched on at every confirm, even when no area is ticked.
            SettingsManager.BloccaInterfacciaSetting.BloccaInterfaccia = true;

            // Salvo i settaggi nel file di configurazione
            LocalSettings.Default.BloccaInterfaccia = SettingsManager.BloccaInterfacciaSetting.ToString();
            // Save writes the local settings file to disk, so the choice survives a restart. The
            // window then closes with true, which lets the caller tell a confirm from a cancel.
            LocalSettings.Default.Save();

            // Chiudo la finestra con DialogResult a true così da verificare l'esito
            ControlsUtility.ChiudiFinestra(this, true);
        }
    }
}
