/*
 * An entity component describing one power-up: name, icon, cooldown, duration, a start value, an
 * in-app flag and an element name. Each property reads and writes the component's keyed storage
 * through Get and Set, using the matching static string as the key. PowerUpLogic copies these
 * values into the runtime PowerUp class, narrowing Cooldown and Duration to float and casting
 * Start to PowerUp.ACTION_TRIGGER; InApp is not copied there.
 */
using Talvovik.EntitySystem;

namespace BrareRix.Components
{
    public class PowerUp : EntityComponent, IEntityComponent, IPowerUp
    {
        #region Constructors

        /// <summary>
        /// Defaults are Name "name", Icon "i", zero Cooldown, Duration and Start, InApp false and
        /// an empty Element.
        /// </summary>
        public PowerUp()
            : this("name","i",0,0,0,false, string.Empty)
        {
        }

        public PowerUp(string name, string icon, double cooldown, double duration, int start, bool inApp, string element)
        {
            this.Name = name;
            this.Icon = icon;
            this.Cooldown = cooldown;
            this.Duration = duration;
            this.Start = start;
            this.InApp = inApp;
            this.Element = element;
        }

        #endregion

        #region Properties

        public static readonly string NAME = "Name";
        public static readonly string ICON = "Icon";
        public static readonly string COOLDOWN = "Cooldown";
        public static readonly string DURATION = "Duration";
        public static readonly string START = "Start";
        public static readonly string INAPP = "InApp";
        public static readonly string ELEMENT = "Element";

        public string Name
        {
            get { return Get<string>(NAME); }
            set { Set<string>(NAME, value); }
        }

        public string Icon
        {
            get { return Get<string>(ICON); }
            set { Set<string>(ICON, value); }
        }

        public double Cooldown
        {
            get { return Get<double>(COOLDOWN); }
            set { Set<double>(COOLDOWN, value); }
        }

        public double Duration
        {
            get { return Get<double>(DURATION); }
            set { Set<double>(DURATION, value); }
        }

        /// <summary>
        /// PowerUpLogic casts this number straight to ACTION_TRIGGER, so it selects the enum member
        /// with that underlying value.
        /// </summary>
        public int Start
        {
            get { return Get<int>(START); }
            set { Set<int>(START, value); }
        }

        public bool InApp
        {
            get { return Get<bool>(INAPP); }
            set { Set<bool>(INAPP, value); }
        }

        public string Element
        {
            get { return Get<string>(ELEMENT); }
            set { Set<string>(ELEMENT, value); }
        }
        #endregion
    }
}
