/*
 * Plays the notification sound stored as Sounds\notifica.wav under the application's base
 * directory.
 */
using System.IO;
using System.Media;

namespace Presentation.Utilities
{
    public static class Sounds
    {
        private static readonly string applicationPath = System.AppDomain.CurrentDomain.BaseDirectory;

        public static void PlayAlert()
        {
            SoundPlayer player = new SoundPlayer(Path.Combine(applicationPath, @"Sounds\notifica.wav"));
            player.Play();
        }
    }
}
