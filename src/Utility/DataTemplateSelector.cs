/*
 * A ContentControl that picks its own template. Each time Content changes, OnContentChanged
 * assigns ContentTemplate from SelectTemplate, which returns null unless a subclass overrides it.
 * CardTemplateSelector chooses among three assignable templates by the CardVM's Category value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Memory4Fun.ViewModel;

namespace Memory4Fun.Utility
{
    public abstract class DataTemplateSelector : ContentControl
    {
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            ContentTemplate = SelectTemplate(newContent, this);
        }
    }
}

namespace Memory4Fun.Utility
{
    public class CardTemplateSelector : DataTemplateSelector
    {
        public DataTemplate IconTemplate { get; set; }

        /// <summary>
        /// This property is separate from ContentControl's own ContentTemplate, which is the one
        /// the base class assigns; it only holds the template used for category 2.
        /// </summary>
        public DataTemplate ContentTemplate { get; set; }

        public DataTemplate ColorTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var memoryCard = item as CardVM;
            if (memoryCard != null)
            {
                if (memoryCard.Category == 1) //Icone
                    return IconTemplate;
                if (memoryCard.Category == 2) //Contenuti
                    return ContentTemplate;
                if (memoryCard.Category == 3)//Colore
                    return ColorTemplate;
            }

            // Anything other than a CardVM with Category 1, 2 or 3 falls through to the base
            // method, which returns null.
            return base.SelectTemplate(item, container);
        }
    }
}
