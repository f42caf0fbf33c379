/*
 * Shows trainers grouped by city in a pull-to-refresh list, either for every fetched training
 * center or for one supplied city. Both constructors store the optional city, then Prepare turns
 * on the refresh indicator and fills the list; refreshing reloads it, and tapping a trainer opens
 * its page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bradevex
{
	public partial class ListaTrainersPage : ContentPage
	{
		public List<CittaInList> CittaWithTrainers;	
		private Citta cittaSelezionata;
		public ListaTrainersPage()
		{
			InitializeComponent ();
			// Null makes PopolaList fetch every center instead of using one city.
			cittaSelezionata = null;		
			Prepare();
		}

		public ListaTrainersPage(Citta citta)
		{
			InitializeComponent ();
			cittaSelezionata = citta;
			Prepare ();
		}

		private void Prepare(){
			this.Title = "Trainers";
			NavigationPage.SetBackButtonTitle (this, " ");
			CittaWithTrainers = new List<CittaInList>();
			this.list.IsRefreshing = true;
			PopolaList ();
		}

		/// <summary>
		/// Being async void, callers continue before filling ends; a fresh list is built and bound
		/// only after grouping.
		/// </summary>
		public async void PopolaList(){
			CittaWithTrainers = new List<CittaInList>();
			if (cittaSelezionata == null) {
				var trainingCentersList = await WordpressManager.Shared.DownloadTrainingCenters ();
				foreach (Citta c in trainingCentersList) {
					CittaInList cl = new CittaInList (c.Nome);
					cl.AddRange (c.Trainers);
					CittaWithTrainers.Add (cl);
				}
			} else {		
				CittaInList cl = new CittaInList (cittaSelezionata.Nome);
				cl.AddRange (cittaSelezionata.Trainers);
				CittaWithTrainers.Add (cl);
			}	
			this.list.IsRefreshing = false;
			this.list.ItemsSource = CittaWithTrainers;
		}

		void Handle_Refreshing (object sender, EventArgs e){
			PopolaList ();
		}

		/// <summary>
		/// Taps on items that are not a Trainer open nothing.
		/// </summary>
		void TrainerSelezionato(object sender, ItemTappedEventArgs e){
			if (e.Item is Trainer) {				
				Navigation.PushAsync (new TrainerPage (e.Item as Trainer));
			}
			// Clearing the selection stops the tapped row from staying highlighted.
			list.SelectedItem = null;
		}
	}
}
