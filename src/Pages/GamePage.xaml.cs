/*
 * Runs a memory game on a phone page. It deals face-down cards in matching pairs, shuffles them
 * into grid cells and compares each pair the player opens. Three DispatcherTimers drive play: a
 * half-second start delay, a one-second countdown from 100, and a one-second pause before
 * unmatched cards close. Card values come from the shared pools on MainViewModel, whose IsUsed
 * flags stop a value being dealt twice, and ResetGame clears those flags, timers and counters
 * before another deal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Memory4Fun.ViewModel;
using Memory4Fun.Controls;
using Memory4Fun.Database;
using Memory4Fun.Model;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using Memory4Fun.Utility;
using System.ComponentModel;

namespace Memory4Fun.Pages {
	public partial class GamePage: PageBase {
		public GamePageVM ViewModel {
			get { return DataContext as GamePageVM; }
		}

		/// <summary>
		/// Holds both cards of every pair in creation order. The grid shows them shuffled, but the
		/// open-card scan walks this list.
		/// </summary>
		private List<CardControl> _gameCards = new List<CardControl>();
		private DispatcherTimer _timerCloseCard;
		private DispatcherTimer _timerCountDown;
		private DispatcherTimer _timerToStart;
		private CardVM _card1ToCompare;
		private CardVM _card2ToCompare;

		public GamePage() {
			InitializeComponent();

			Loaded += GamePage_Loaded;

			// Another game can be requested through the messenger with this token, and the page
			// clears its state before dealing again.
			Messenger.Default.Register<GamePageVM>(this, "StartWithNewGameEvent", o => {
				ResetGame();
				StartWithNewGame();
			});
		}

		protected override void OnNavigatedFrom(NavigationEventArgs e) {
			base.OnNavigatedFrom(e);
			// A page left behind must not deal the next game too.
			Messenger.Default.Unregister(this);
			ResetGame();
		}

		protected override void OnNavigatedTo(NavigationEventArgs e) {
			// Returning here through the back stack sends the player to the main page instead of
			// resuming a game.
			if (e.NavigationMode == NavigationMode.Back) NavigationService.Navigate(new Uri("/Memory4Fun;component/pages/MainPage.xaml", UriKind.Relative));
		}

		/// <summary>
		/// Relies on the timers built in InitTimers. Clearing IsUsed on all three pools lets the
		/// next deal draw from every icon, letter or color again.
		/// </summary>
		private void ResetGame() {
			_gameCards.Clear();

			MainViewModel.Instance.Icons.ForEach(i => i.IsUsed = false);
			MainViewModel.Instance.LettersNumbers.ForEach(i => i.IsUsed = false);
			MainViewModel.Instance.Colors.ForEach(i => i.IsUsed = false);

			_timerCloseCard.Stop();
			_timerCountDown.Stop();
			_timerToStart.Stop();

			ViewModel.Attempts = 0;
			ViewModel.CardsCoupled = 0;
			ViewModel.CouplesTotal = 0;
			ViewModel.Goodjob = false;
			ViewModel.GameIsFinished = false;
			ViewModel.TimeRemaining = 0;
			ViewModel.PlayerName = "";
			ViewModel.CurrentGame = null;

			stCountDown.Stop();
			stTimeFade.Stop();
		}

		protected override void OnBackKeyPress(CancelEventArgs e) {
			base.OnBackKeyPress(e);
			// Once the game is over, the back key also runs the view model's menu command.
			if (ViewModel.GameIsFinished) ViewModel.MenuCommand.Execute(null);
		}

		#region -- loading and preparing data --

		private void GamePage_Loaded(object sender, RoutedEventArgs e) {
			InitTimers();
			StartWithNewGame();
		}

		private void StartWithNewGame() {
			FillGrid();

			ViewModel.TimeRemaining = 100;
			ViewModel.PlayerName = MainViewModel.Instance.ApplicationSettings.PlayerName;

			// The grid is dealt now, but the countdown only begins when this timer fires 500 ms
			// later.
			_timerToStart.Start();
		}

		private void _timerToStart_Tick(object sender, EventArgs e) {
			_timerToStart.Stop();
			_timerCountDown.Start();

			stCountDown.Begin();
			ContentGrid.Opacity = 1;
		}

		private void InitTimers() {
			//timers
			_timerCloseCard = new DispatcherTimer();
			_timerCloseCard.Interval = new TimeSpan(0, 0, 1);
			_timerCloseCard.Tick += new EventHandler(_timerCloseCard_Tick);

			_timerCountDown = new DispatcherTimer();
			_timerCountDown.Interval = new TimeSpan(0, 0, 1);
			_timerCountDown.Tick += new EventHandler(_timerCountDown_Tick);

			_timerToStart = new DispatcherTimer();
			_timerToStart.Interval = new TimeSpan(0, 0, 0, 0, 500);
			_timerToStart.Tick += new EventHandler(_timerToStart_Tick);
		}

		/// <summary>
		/// Builds fixed 76-pixel rows and columns for the level and centers them. It then creates
		/// two CardControls per pair and places them at random positions.
		/// </summary>
		void FillGrid() {
			_gameCards.Clear();
			ContentGrid.RowDefinitions.Clear();
			ContentGrid.ColumnDefinitions.Clear();
			ContentGrid.Children.Clear();

			for (int r = 0; r < ViewModel.MainViewModel.ApplicationSettings.Level.Rows; r++)
				ContentGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star), MaxHeight = 76, MinHeight = 76 });

			for (int c = 0; c < ViewModel.MainViewModel.ApplicationSettings.Level.Columns; c++)
				ContentGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), MaxWidth = 76, MinWidth = 76 });

			// Centers the card block in the space left between the top and bottom rows. For
			// example, a width of 480 with 4 columns gives (480 - 304) / 2 = 88 on each side.
			double cellMargineHeight = (LayoutRoot.ActualHeight - topRow.ActualHeight - bottomRow.ActualHeight - ViewModel.MainViewModel.ApplicationSettings.Level.Rows.Value * 76) / 2;

			double cellMargineWidth = (LayoutRoot.ActualWidth - ViewModel.MainViewModel.ApplicationSettings.Level.Columns.Value * 76) / 2;

			ContentGrid.Margin = new Thickness(cellMargineWidth, cellMargineHeight, cellMargineWidth, 0);

			// Integer division: a 4 by 5 level has 20 cells and so 10 pairs.
			ViewModel.CouplesTotal = (ViewModel.MainViewModel.ApplicationSettings.Level.Rows.Value * ViewModel.MainViewModel.ApplicationSettings.Level.Columns.Value) / 2;
			var category = ViewModel.MainViewModel.ApplicationSettings.Category.Id;
			for (int i = 0; i < ViewModel.CouplesTotal; i++) {
				// The first card draws its value from the category's pool (1 icons, 2 letters or
				// numbers, 3 colors). The second copies it, so ids 2i and 2i+1 hold the same
				// value.
				var cardVM = new CardVM() {
					Id = i * 2,
					Category = category,
					Icon = category == 1 ? GetRandomIcon() : null,
					Content = category == 2 ? GetRandomLetterOrNumber() : "",
					Color = category == 3 ? GetRandomColor() : ""
				};

				var card = new CardVM() {
					Id = i * 2 + 1,
					Category = ViewModel.MainViewModel.ApplicationSettings.Category.Id,
					Icon = cardVM.Icon,
					Content = cardVM.Content,
					Color = cardVM.Color
				};

				var cartaMemoryControl = new CardControl();
				cartaMemoryControl.DataContext = cardVM;
				_gameCards.Add(cartaMemoryControl);

				var cartaMemoryControl2 = new CardControl();
				cartaMemoryControl2.DataContext = card;
				_gameCards.Add(cartaMemoryControl2);
			}

			// Fills the cells row by row. GetRandomCard hands out each card only once, which
			// shuffles the pairs across the grid.
			for (int r = 0; r < ViewModel.MainViewModel.ApplicationSettings.Level.Rows; r++)
				for (int i = 0; i < ViewModel.MainViewModel.ApplicationSettings.Level.Columns; i++) {
					var control = GetRandomCard();
					control.ManipulationCompleted += card_ManipulationCompleted;

					ContentGrid.Children.Add(control);
					control.SetValue(Grid.ColumnProperty, i);
					control.SetValue(Grid.RowProperty, r);

				}

		}

		/// <summary>
		/// Taps are ignored while an unmatched pair is still showing, after the game has ended, or
		/// on a card that is already open.
		/// </summary>
		private void card_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e) {
			//tengo un controllo se la card è aperta già e mi giro, o se la partita è finita, non faccio nulla
			if (_timerCloseCard.IsEnabled || ViewModel.GameIsFinished) return;

			var cardControl = sender as CardControl;
			CardVM carta = cardControl.DataContext as CardVM;
			if (carta.IsOpen) return;

			carta.IsOpen = !carta.IsOpen;

			// One open uncoupled card means the player still has to pick a second. Two mean a
			// comparison, which counts as one attempt.
			var cardsOpen = _gameCards.Where(c => (c.DataContext as CardVM).IsOpen && !(c.DataContext as CardVM).IsCoupled).Select(c => c.DataContext as CardVM).ToList();

			if (cardsOpen.Count == 1) {
				return;
			} else {
				ViewModel.Attempts++;
			}

			_card1ToCompare = cardsOpen[0];
			_card2ToCompare = cardsOpen[1];

			var isCoupled = false;

			// What counts as a match depends on the category: icon id, text content or color name.
			if (ViewModel.MainViewModel.ApplicationSettings.Category.Id == 1) {
				isCoupled = _card1ToCompare.Icon.Id == _card2ToCompare.Icon.Id;
			}

			if (ViewModel.MainViewModel.ApplicationSettings.Category.Id == 2) {
				isCoupled = _card1ToCompare.Content == _card2ToCompare.Content;
			}

			if (ViewModel.MainViewModel.ApplicationSettings.Category.Id == 3) {
				isCoupled = _card1ToCompare.Color == _card2ToCompare.Color;
			}


			// A match stays open. A miss starts the one-second close timer, and taps are ignored
			// until it fires.
			if (isCoupled) {
				_card1ToCompare.IsCoupled = _card2ToCompare.IsCoupled = true;
				ViewModel.CardsCoupled++;

				if (ViewModel.CardsCoupled == ViewModel.CouplesTotal) GestisciFinePartita(true);

			} else {
				_timerCloseCard.Start();
			}
		}

		/// <summary>
		/// Stops every timer and animation so no later tick can change the result, then stores the
		/// outcome. goodJob is true when all pairs match and false when time runs out.
		/// </summary>
		private void GestisciFinePartita(bool goodJob) {
			_timerCloseCard.Stop();
			_timerCountDown.Stop();
			stCountDown.Stop();
			stTimeFade.Stop();

			ViewModel.Goodjob = goodJob;
			ViewModel.GameIsFinished = true;

			ViewModel.CurrentGame = new Database.Game() {
				Data = DateTime.Now,
				Attempts = ViewModel.Attempts,
				Category = MainViewModel.Instance.ApplicationSettings.Category.Id,
				TimeRemaining = ViewModel.TimeRemaining,
				Score = ViewModel.TotalScore,
				Player = MainViewModel.Instance.ApplicationSettings.PlayerName,
				Level = MainViewModel.Instance.ApplicationSettings.Level.Id
			};
		}

		/// <summary>
		/// Turns the unmatched pair back over one second after the second card opened, then stops
		/// so it fires only once.
		/// </summary>
		private void _timerCloseCard_Tick(object sender, EventArgs e) {
			_card1ToCompare.IsOpen = _card2ToCompare.IsOpen = false;

			_timerCloseCard.Stop();
		}

		private void _timerCountDown_Tick(object sender, EventArgs e) {
			ViewModel.TimeRemaining--;
			// In the last ten seconds the fade animation restarts on every tick.
			if (ViewModel.TimeRemaining <= 10) {
				stTimeFade.Stop();
				stTimeFade.Begin();
			}

			if (ViewModel.TimeRemaining == 0) {
				GestisciFinePartita(false);
			}
		}


		/// <summary>
		/// Picks a random entry that is not yet used and marks it, so an icon appears on at most
		/// one pair per game. The letter and color pickers below work the same way.
		/// </summary>
		private MemoryIcon GetRandomIcon() {
			var contents = MainViewModel.Instance.Icons.Where(i => !i.IsUsed).ToList();
			int r = Utils.Next(0, contents.Count);
			contents[r].IsUsed = true;
			return contents[r].Content as MemoryIcon;
		}

		private String GetRandomLetterOrNumber() {
			var contents = MainViewModel.Instance.LettersNumbers.Where(i => !i.IsUsed).ToList();
			int r = Utils.Next(0, contents.Count);
			contents[r].IsUsed = true;
			return contents[r].Content as String;
		}

		private String GetRandomColor() {
			var contents = MainViewModel.Instance.Colors.Where(i => !i.IsUsed).ToList();
			int r = Utils.Next(0, contents.Count);
			contents[r].IsUsed = true;
			return ((ColorInfo)contents[r].Content).ColorName;
		}

		private CardControl GetRandomCard() {
			var contents = _gameCards.Where(i => !(i.DataContext as CardVM).IsUsed).ToList();
			int index = Utils.Next(0, contents.Count);
			CardVM cardVM = contents[index].DataContext as CardVM;

			cardVM.IsUsed = true;

			return contents[index];
		}



		#endregion
	}
}
