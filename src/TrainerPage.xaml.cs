/*
 * Shows one trainer's details: the constructor fills the labels from the trainer, then starts
 * downloading qualifications, which fill their label once done. The photo's height tracks 80% of
 * its width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Bradevex
{
	public partial class TrainerPage : ContentPage
	{
		public TrainerPage ()
		{
			InitializeComponent ();
		}

		public TrainerPage(Trainer trainer)
		{
			InitializeComponent ();
			Title = "Trainer";
			trainerImage.Source = trainer.Foto;
			nomeLabel.Text =  trainer.Nome;
			cittaLabel.Text = trainer.Citta + ", " + trainer.PalestreBeautified;
			telefonoLabel.Text = trainer.Telefono;
			emailLabel.Text = trainer.Email;
			noteLabel.Text = trainer.NoteBeautified;
			trainerImage.SizeChanged += TrainerImage_SizeChanged;
			// Not awaited, so the page appears before the qualifications arrive.
			ScaricaQualifiche (trainer);
		} 

		private async void ScaricaQualifiche(Trainer trainer)
		{
			var qualifiche = await WordpressManager.Shared.DownloadQualifiche (trainer);
			List<string> qualificheString = new List<string> ();
			foreach (var qualifica in qualifiche) {
				qualificheString.Add (qualifica.Beautified);
			}
			// One qualification per line; no qualifications gives an empty label.
			qualificheLabel.Text = string.Join ("\n", qualificheString);
		}

		void TrainerImage_SizeChanged (object sender, EventArgs e)
		{
			if (sender == trainerImage) {
				// E.g. width 300 gives height 240.
				trainerImage.HeightRequest = trainerImage.Width * 0.8;
			}
		}
	}
}
