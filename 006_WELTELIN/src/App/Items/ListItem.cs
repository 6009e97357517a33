/*
 * Pairs a display string with an arbitrary tag. ToString returns the string, so list controls show
 * that text while callers read the tag back through GetTag.
 */
namespace App.Items
{
    public class ListItem
    {
        public ListItem(string displayString, object tag)
        {
            this.displayString = displayString;
            this.tag = tag;
        }

        private string displayString;
        private object tag;

        public string GetDisplayText()
        {
            return this.displayString;
        }

        public object GetTag()
        {
            return this.tag;
        }

        public override string ToString()
        {
            return this.displayString;
        }
    }
}
