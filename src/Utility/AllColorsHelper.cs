/*
 * Builds a fixed list of thirty-two named colors and exposes it through a lazily created shared
 * instance. The first read of Instance runs the constructor, which fills the list once. Later
 * reads return that same object, so every caller working through Instance sees one shared list.
 * The constructor is also public, so creating the class directly yields a separate, independent
 * list.
 */
using System.Collections.Generic;

namespace Memory4Fun.Utility
{
    public class AllColorsHelper
    {
        /// <summary>
        /// Stays null until Instance is first read; the getter then creates it and keeps returning
        /// that one object.
        /// </summary>
        private static AllColorsHelper _instance;

        public static AllColorsHelper Instance
        {
            get { if (_instance == null) { _instance = new AllColorsHelper(); } return _instance; }
        }

        /// <summary>
        /// Filled by the constructor, but the setter is public. Because Instance hands out a single
        /// object, replacing or mutating this list through Instance changes what every other caller
        /// of Instance sees.
        /// </summary>
        public List<Memory4Fun.Model.ColorInfo> PredefinedColors { get; set; }

        /// <summary>
        /// Every construction rebuilds the full list from scratch. Nothing is shared between
        /// separate instances, only between callers that go through Instance.
        /// </summary>
        public AllColorsHelper()
        {
            // The order of the Add calls below is the order of PredefinedColors, so an index into
            // the list always maps to the same entry. All 32 codes share 0xFF as their top byte.
            List<Memory4Fun.Model.ColorInfo> ci = new List<Memory4Fun.Model.ColorInfo>();
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Blue", ColorCode = 0xFF0000FF });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "BlueViolet", ColorCode = 0xFF8A2BE2 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "BurlyWood", ColorCode = 0xFFDEB887 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "CadetBlue", ColorCode = 0xFF5F9EA0 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Chartreuse", ColorCode = 0xFF7FFF00 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Coral", ColorCode = 0xFFFF7F50 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "CornflowerBlue", ColorCode = 0xFF6495ED });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Crimson", ColorCode = 0xFFDC143C });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Cyan", ColorCode = 0xFF00FFFF });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "DeepPink", ColorCode = 0xFFFF1493 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "DeepSkyBlue", ColorCode = 0xFF00BFFF });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "DimGray", ColorCode = 0xFF696969 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Firebrick", ColorCode = 0xFFB22222 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Fuchsia", ColorCode = 0xFFFF00FF });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Gold", ColorCode = 0xFFFFD700 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Goldenrod", ColorCode = 0xFFDAA520 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Green", ColorCode = 0xFF008000 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Indigo", ColorCode = 0xFF4B0082 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Khaki", ColorCode = 0xFFF0E68C });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "LimeGreen", ColorCode = 0xFF32CD32 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Navy", ColorCode = 0xFF000080 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Olive", ColorCode = 0xFF808000 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Orange", ColorCode = 0xFFFFA500 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Orchid", ColorCode = 0xFFDA70D6 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "White", ColorCode = 0xFFFFFFFF });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Pink", ColorCode = 0xFFFFC0CB });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Purple", ColorCode = 0xFF800080 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Red", ColorCode = 0xFFFF0000 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "SaddleBrown", ColorCode = 0xFF8B4513 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Teal", ColorCode = 0xFF008080 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "Yellow", ColorCode = 0xFFFFFF00 });
            ci.Add(new Memory4Fun.Model.ColorInfo() { ColorName = "YellowGreen", ColorCode = 0xFF9ACD32 });
            // Assigned only after all 32 entries are added, so once construction returns the
            // property holds the complete list.
            PredefinedColors = ci;
        }
    }
}
