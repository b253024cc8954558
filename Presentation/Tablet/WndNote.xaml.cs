using Presentation.Resources;
using Presentation.Utilities;
using System.Windows;

namespace Presentation.Tablet;

/// <summary>
/// Gestisce il comportamento dell'interfaccia utente per la finestra delle note.
/// </summary>
public partial class WndNote : Window
{
	#region CONSTRUCTOR

	/// <summary>
	/// Costruttore
	/// </summary>
	public WndNote()
	{
		InitializeComponent();

		// Center horizontally on the primary screen and pin to the top edge. For example, a
		// 1920-wide screen and an 800-wide window give Left 560.
		Left = (SystemParameters.PrimaryScreenWidth - Width) / 2;
		Top = 0;

		txtNote.Focus();

		InizializzaStringhe();
	}

	#endregion CONSTRUCTOR

	#region #.PROPERTIES

	/// <summary>
	/// Restituisce o imposta il testo delle note.
	/// </summary>
	public string Note
    {
        // The text is read straight from the box, so the caller can still read Note after the
        // dialog has closed.
        get => txtNote.Text;
		set => txtNote.Text = value;
      
	}

	#endregion #.PROPERTIES

	#region #.EVENT METHODS

	/// <summary>
	/// Inizializza le stringhe dell'interfaccia.
	/// </summary>
	private void InizializzaStringhe()
	{
		lblAnnulla.Content = Strings.BtnAnnulla;
		lblSalva.Content = Strings.BtnSalva;
		lblNote.Content = Strings.Note;
	}

	/// <summary>
	/// Gestisce l'evento di click sul bottone salva.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void btnSalva_Click(object sender, RoutedEventArgs e)
	{
		this.ChiudiFinestra(true);
	}

	/// <summary>
	/// Gestisce l'evento di click sul bottone annulla.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void btnAnnulla_Click(object sender, RoutedEventArgs e)
	{
		this.ChiudiFinestra(false);
	}

	#endregion #.EVENT METHODS
}
