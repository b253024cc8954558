/*
 * Holds one photo as a byte array behind an image preview. MostraFoto loads a Base64 string into
 * both, the select button replaces them from a JPEG file chosen on disk, the delete button clears
 * them, and GetFoto returns the bytes as Base64. Each method that writes Foto also replaces
 * imgFoto.Source.
 */
using Presentation.Resources;
using Presentation.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using System.IO;

namespace Presentation.EditWindows.UserControls
{
    /// <summary>
    /// Interaction logic for UCFoto.xaml
    /// </summary>
    public partial class UCFoto : UserControl
    {
        #region Private Properties
        /// <summary>
        /// Null until a photo is loaded or chosen, and set back to null by the delete button.
        /// </summary>
        private byte[] Foto { get; set; }
        #endregion

        #region Constructors
        public UCFoto()
        {
            InitializeComponent();
            InizializzaStringhe();
        }
        #endregion
        #region Private Methods
        private void InizializzaStringhe()
        {
            lblHeaderFoto.Content = Strings.LblHeaderFoto;
            lblSelezionaFoto.Content = Strings.BtnSelezionaFoto;
            lblEliminaFoto.Content = Strings.BtnEliminaFoto;
        }
        #endregion

        #region Public Methods
        public void MostraFoto(String foto)
        {
            // A null or empty string leaves the current preview and bytes as they are; text that
            // is not valid Base64 makes Convert.FromBase64String throw a FormatException.
            if (!String.IsNullOrEmpty(foto))
            {
                imgFoto.Source = ImageUtility.ByteToImage(Convert.FromBase64String(foto));
                Foto = Convert.FromBase64String(foto);
            }
        }

        public string GetFoto()
        {
            // Null and zero-length arrays both give an empty string, which MostraFoto in turn
            // ignores.
            if (Foto != null && Foto.Length > 0)
            {
                return Convert.ToBase64String(Foto);
            }
            else
            {
                return String.Empty;
            }
        }
        #endregion
        #region Events
        private void btnSelezionaFoto_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new()
            {
                Filter = "Immagine jpg|*.jpg;*.jpeg",
                CheckFileExists = true
            };

            bool? result = dialog.ShowDialog();

            // ShowDialog returns false or null when the dialog is dismissed, and only true
            // replaces the photo, so cancelling keeps the old one.
            if (result.HasValue && result.Value)
            {
                Foto = ImageUtility.ResizeImage(File.ReadAllBytes(dialog.FileName), 300);
                BitmapImage img = new BitmapImage(new Uri(dialog.FileName));
                imgFoto.Source = img;
            }
        }

        private void btnEliminaFoto_Click(object sender, RoutedEventArgs e)
        {
            Foto = null;
            imgFoto.Source = null;
        }
        #endregion
    }
}
