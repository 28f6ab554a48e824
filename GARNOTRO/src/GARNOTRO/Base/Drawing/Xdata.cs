/*
 * Holds one extended-data item attached to an entity: the registered application name, the item
 * name, a type code and a boxed value. The Types codes 1000, 1040, 1070 and 1071 equal XD_STRING,
 * XD_REAL, XD_INT and XD_LONG of VdConstXPropType, so a cast between the two enums keeps their
 * meaning.
 */
using System;

namespace GARNOTRO.Base.Drawing
{
    /// <summary>
    /// Interface structure for Xdata
    /// </summary>
    public struct Xdata
    {
        /// <summary>
        /// default(Xdata) has Type 0, which is none of these members, and null names.
        /// </summary>
        public enum Types
        {
            STRING = 1000,
            REAL = 1040,
            INT = 1070,
            LONG = 1071
        };
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appName">name of the registered application</param>
        /// <param name="name">xdata-item name</param>
        /// <param name="type">xdata-item type</param>
        /// <param name="value">xdata-item value</param>
        public Xdata(String appName, String name, Types type, Object value)
        {
            // Nothing checks that the value fits the type; a REAL item carrying a string is
            // accepted.
            this.appName = appName;
            this.name = name;
            this.val = value;
            this.type = type;
        }
        /// <summary>
        /// Type of the data item
        /// </summary>  
        public Types Type { get { return type; } }

        /// <summary>
        /// Value of the data item
        /// </summary>
        public Object Value { get { return val; } }

        /// <summary>
        /// Name of the data item
        /// </summary>
        public String Name { get { return name; } }

        /// <summary>
        /// Name of the application registered in the Xdata
        /// </summary>
        public String AppName { get { return appName; } }

        /// <summary>
        /// The fields have only getters, so an item cannot change after construction; a change
        /// means building a new Xdata.
        /// </summary>
        private Types type;
        private Object val;
        private String name;
        private String appName;
    }
}
