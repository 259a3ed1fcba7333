/*
 * An entity component holding one string, Text, kept in the component's keyed storage under the
 * TEXT key rather than in a field.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
    public class Description : EntityComponent, IEntityComponent, IDescription
    {
        #region Constructors

        /// <summary>
        /// Without an argument, Text starts as an empty string.
        /// </summary>
        public Description()
            : this(string.Empty)
        {
        }

        public Description(string text)
        {
            this.Text = text;
        }

        #endregion

        #region Properties

        public static readonly string TEXT = "Text";

        public string Text
        {
            get { return Get<string>(TEXT); }
            set { Set<string>(TEXT, value); }
        }
        #endregion
    }
}
