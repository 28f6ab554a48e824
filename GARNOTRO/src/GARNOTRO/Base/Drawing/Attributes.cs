/*
 * Stores attribute texts by name, matched without regard to case under the current culture. Adding
 * under an existing name replaces the entry, and looking up an unknown name returns null.
 */
using System;
using System.Collections.Generic;
using VidLibNet;

namespace GARNOTRO.Base.Drawing
{
    public class AttributeText : Entity.Text
    {
        /// <summary>
        /// Set to true by Attributes.Add(string, string) for entries created from a plain value.
        /// </summary>
        bool useDefaultAttributeTextSettings = false;

        public AttributeText(string value, Point3d insertPt, double height) : base(value, insertPt, height)
        {

        }

        public string Value
        {
            get { return base.TextString; }
            set { base.TextString = value; }
        }

        public bool UseDefaultAttributeTextSettings
        {
            get { return useDefaultAttributeTextSettings; }
            set { useDefaultAttributeTextSettings = value; }
        }
    }

    public class Attributes : Dictionary<string, AttributeText>
    {
        public Attributes()
            : base(StringComparer.CurrentCultureIgnoreCase)
        {
        }

        /// <summary>
        /// The text is placed at the origin with height 1. The entry is stored through the indexer,
        /// so a duplicate name overwrites the old entry instead of throwing as Dictionary.Add
        /// would.
        /// </summary>
        public void Add(string name, string value)
        {
            AttributeText attText = new AttributeText(value, new Point3d(), 1);
            attText.UseDefaultAttributeTextSettings = true;

            this[name] = attText;
        }

        public void Add(string name, AttributeText value)
        {
            this[name] = value;
        }

        #region collection sytax methods
        /// <summary>
        /// Hides the base indexer, so code holding the object as a Dictionary reference still gets
        /// the base lookup, which throws for missing keys.
        /// </summary>
        new public AttributeText this[string name]
        {
            get { return this.GetAttributeText(name); }
            set { base[name] = value; }
        }
        #endregion

        public string Get(string name)
        {
            var att = this.GetAttributeText(name);

            if (att == null)
            {
                return null;
            }
            return att.Value;
        }

        public AttributeText GetAttributeText(string name)
        {
            AttributeText attText = null;

            this.TryGetValue(name, out attText);

            return attText;
        }
    }
}
