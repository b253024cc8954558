using Presentation.Resources;
using Presentation.Utilities;
using System.Windows;

namespace Presentation
{
    /// <summary>
    /// Shows the picture, name and description of a dish, drink or pizza. The caller sets Foto,
    /// Nome and Descrizione, calls MostraFoto, then ShowDialog.
    /// </summary>
    public partial class WndMostraFoto : Window
    {
        #region Properties

        /// <summary>
        /// Picture bytes; null or empty hides the image.
        /// </summary>
        public byte[] Foto { get; set; }

        public string Descrizione { get; set; }

        public string Nome { get; set; }

        #endregion

        #region Constructors

        public WndMostraFoto()
        {
            InitializeComponent();
            btnOk.Content = Strings.BtnOk;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies Foto, Nome and Descrizione into the controls; call it after setting them.
        /// </summary>
        public void MostraFoto()
        {
            Title = Nome;
            txtNome.Text = Nome;
            txtDescrizione.Text = Descrizione;
            if (Foto != null && Foto.Length > 0)
                imgFoto.Source = ImageUtility.ByteToImage(Foto);
            else
                imgFoto.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Events

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, true);
        }

        #endregion
    }
}
