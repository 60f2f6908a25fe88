/*
 * Wraps one static AppResources instance in an instance property, so that bindings can reach the
 * localized strings through a LocalizedStrings object.
 */
using Memory4Fun.Localization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Memory4Fun.Utility
{
	/// <summary>
	/// Provides access to string resources.
	/// </summary>
	public class LocalizedStrings
	{
		public LocalizedStrings()
		{
		}

		public static AppResources localizedResources = new AppResources();

		public AppResources LocalizedResources { get { return localizedResources; } }
	}
}
