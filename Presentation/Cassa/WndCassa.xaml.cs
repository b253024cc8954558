/*
 * Shows a cashier window whose tables view and grid of recently settled bills are refreshed from
 * the remote data managers by a timer every 35 seconds. Each tick queues the work on the UI
 * dispatcher. When the restore checkbox is ticked, one call fetches tables, takeaways and settled
 * bills to fill both views; otherwise ucConti.PopolaTavoli gets null. A refresh slower than two
 * seconds makes the next tick do nothing. Failures reset the connection, and the sixth consecutive
 * one shows an error and shuts the application down.
 */
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Cassa.UserControls;
using Presentation.Settings.Base;
using Presentation.Tablet;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Presentation.Resources;
using System.Windows.Threading;
using DataAccessRemote.Objects.Base;

namespace Presentation.Cassa
{
    public partial class WndCassa : Window, IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed both by the exit button and by Dispose.
        /// </summary>
        private readonly Timer tmrUpdateConti;
        private readonly int intervalloAggiornamento = 35000; // tempo di aggiornamento automatico dell'interfaccia utente in millisecondi
        /// <summary>
        /// Consecutive failed refreshes allowed before giving up; numeroTentativo counts them and a
        /// successful refresh sets it back to zero.
        /// </summary>
        private readonly int numeroTentativiSincronizzazione = 6;
        private readonly int slowResponseThreshold = 2000; //oltre questo tempo si ritiene il servizio non all'altezza
        private int numeroTentativo;
        /// <summary>
        /// Set by a slow refresh and cleared by the next tick instead of refreshing, so a slow
        /// service is queried at most every other interval, about every 70 seconds.
        /// </summary>
        private bool skipUpdate = false;

        public WndCassa()
        {
            InitializeComponent();            
            // A due time of 0 fires the first tick at once, on a thread-pool thread, which is why
            // UpdateGui goes through the Dispatcher.
            tmrUpdateConti = new System.Threading.Timer(UpdateGui, null, 0, intervalloAggiornamento);//crea un timer per l'aggiornamento periodico dell#interfaccia utente            
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblBtnOrdinazione.Content = Strings.BtnOrdinazione;
            chkRipristinaConti.Content = Strings.RipristinaConti;
            // Index 1 is the text column bound to Numero, so it depends on the column order in the
            // XAML.
            dtgRipristinaConti.Columns[1].Header = Strings.N_;

            if(SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
            {
                brdTopButtons.Visibility = Visibility.Hidden;
            }
        }

        private void ErroreDiConnessione()
        {            
            // ShowDialog blocks until the user closes the message, so the shutdown follows that
            // acknowledgement.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                WndMessageBox messaggio = new WndMessageBox() { FinestraDiConferma = false, Testo = Strings.ErroreConnessione };
                messaggio.MostraMessaggio();
                messaggio.ShowDialog();
                Application.Current.Shutdown();
            }));
        }

        private void UpdateGui(object stateInfo)
        {
            if (!skipUpdate)
            {
                // The async lambda runs as an async void Action; the timer keeps firing while a
                // failed attempt waits in its delay.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(
                   async () =>
                   {
                       try
                       {
                           // Times only the data fetch and the UI population done before the
                           // catch, not the delay.
                           var stopwatch = Stopwatch.StartNew();

                            // se c'è l'opzione di visualizzare i conti che non sono ancora in conti aperti li prende altrimenti prende solo i conti aperti normalmente
                            if (chkRipristinaConti.IsChecked.Value)
                            {
                                TavoliAsportiSaldati tavoliAsportiSaldati = DataAccessManager.ContoManager.GetTavoliConContoAsportiSaldati(SettingsManager.IdUtente);
                                ucConti.PopolaTavoli(tavoliAsportiSaldati.TA);
                                BindGriglie(tavoliAsportiSaldati.S);                                
                            }
                            else
                            {
                                ucConti.PopolaTavoli(null);
                            }                            

                            // Only consecutive failures count toward the limit: for example five
                            // failures, then one success, start the count again from zero.
                            numeroTentativo = 0;
                            stopwatch.Stop();
                            if (stopwatch.ElapsedMilliseconds > slowResponseThreshold)
                            {
                                skipUpdate = true; // tempi di risposta lenti
                            }
                       }
                       catch
                       {
                           ManagerProxy.ResetConnection();
                           // The pause is awaited, so the window keeps responding during the
                           // 10 seconds after each failure.
                           await Task.Delay(10000);
                           numeroTentativo++;
                           // With a limit of 6, the sixth failure in a row, after its 10-second
                           // pause, reports the connection error.
                           if (numeroTentativo >= numeroTentativiSincronizzazione)
                           {
                               ErroreDiConnessione();
                           }
                       }
                   }
                ));
            }
            else
            {
                // A skipped tick does nothing except clear the flag, so the following tick
                // refreshes again.
                skipUpdate = false;
            }
        }
       
        private void btnEsci_Click(object sender, RoutedEventArgs e)
        {
            // Stopping the timer first keeps further ticks from queuing work for a window that is
            // closing.
            tmrUpdateConti.Dispose();
            ControlsUtility.ChiudiFinestra(this, true);
        }

        private void OnRipristinaConto(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // The button sits in a grid row, so its DataContext is that row's Conto.
                Conto conto = (Conto)button.DataContext;
                if (conto != null)
                {
                    // After restoring, the window reloads tables and settled bills straight away
                    // instead of waiting for the next timer tick.
                    DataAccessManager.ContoManager.Ripristina(conto.I);
                    TavoliAsportiSaldati tavoliAsportiSaldati = DataAccessManager.ContoManager.GetTavoliConContoAsportiSaldati(SettingsManager.IdUtente);
                    ucConti.PopolaTavoli(tavoliAsportiSaldati.TA);
                    BindGriglie(tavoliAsportiSaldati.S);
                }
            }
        }

        private void btnNuovaOrdinazione_Click(object sender, RoutedEventArgs e)
        {
            // The order window is modal; the tables view is repopulated only once it closes.
            new WndTablet(true).ShowDialog();
            ucConti.PopolaTavoli(null);
        }

        private void RefreshGriglie(object sender, ContoModificatoEventArgs e)
        {
            BindGriglie(null);
        }

        private void BindGriglie(List<Conto> ultimiSaldati)
        {
            // Passing null means the settled bills are fetched separately; the refresh and restore
            // paths pass the list they already have, avoiding a second call.
            if (ultimiSaldati == null)
            {
                ultimiSaldati = DataAccessManager.ContoManager.GetUltimiSaldati(SettingsManager.IdUtente);
            }
            dtgRipristinaConti.ItemsSource = ultimiSaldati;
        }

        private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Strings.UrlSito) { UseShellExecute = true });
        }

        public void Dispose()
        {
            // Managed disposal only; the finalizer is suppressed because there is nothing
            // unmanaged to release.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(tmrUpdateConti != null)
                {
                    tmrUpdateConti.Dispose();
                }
            }
        }

        private void ChkRipristinaConti_Checked(object sender, RoutedEventArgs e)
        {
            BindGriglie(null);
        }       
    }
}
