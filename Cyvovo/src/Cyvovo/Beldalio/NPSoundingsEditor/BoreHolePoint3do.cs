/*
 * Attaches an arbitrary object to a 3D point and keeps a flag that is true only when that object
 * is exactly a BoreHoleObject, so the typed property can return it without a failing cast. Each
 * constructor and the property setter set the flag. The getter reads only the flag, never the
 * object's type. BoreHoleObject just carries a project name and a sounding number.
 */
using System;


using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// Extends generic Point3d with a property for assigning a object to
    /// store additional information in 3dpoint.
    /// </summary>
    public class Point3do : Point3d
    {
        /// <summary>
        /// <see cref="Object"/> reference for attaching other objects to the <see cref="Point3d"/>
        /// </summary>
        public object o;
        /// <summary>
        /// True only when o was last set to an instance whose runtime type is exactly
        /// BoreHoleObject, through a constructor or the property; assigning the public field o
        /// directly leaves it unchanged.
        /// </summary>
        private bool objectIsBoreHole = false;

        /// <summary>
        /// 3 dimensional point with arbitrary object referenece
        /// </summary>
        /// <param name="x">World X coordinate</param>
        /// <param name="y">World Y coordinate</param>
        /// <param name="z">World Z coordinate</param>
        /// <param name="o"><see cref="Object"/> to attach to point.</param>
        public Point3do(double x, double y, double z, object o)
        {
            // The attached object must not be null here, because its type name is read to set the
            // flag; only the exact full type name matches, so a subclass instance leaves the flag
            // false.
            X = x;
            Y = y;
            Z = z;
            this.o = o;

            //recognise the attached object
            if (o.GetType().ToString() == "Cyvovo.Beldalio.NPSoundingsEditor.BoreHoleObject")
            {
                
                objectIsBoreHole = true;
            }
            else
            {
                //default
                objectIsBoreHole = false;
            }
            
        }
        /// <summary>
        /// 3 dimensional point with arbitrary object referenece
        /// </summary>
        /// <param name="x">World X coordinate</param>
        /// <param name="y">World Y coordinate</param>
        /// <param name="z">World Z coordinate</param>
        public Point3do(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
            this.o = null;
        
            objectIsBoreHole = false;
        }
        /// <summary>
        /// 3 dimensional point with arbitrary object referenece
        /// </summary>
        /// <param name="d">Array of double containing X,Y and Z ordinates</param>
        public Point3do(double[] d)
        {
            // Ordinates are taken in order while the array is long enough: {1, 2} sets X and Y
            // only and leaves Z unassigned, and an empty array assigns none.
            if (d.Length > 0) { X = d[0]; }
            if (d.Length > 1) { Y = d[1]; }
            if (d.Length > 2) { Z = d[2]; }
            o = null;
            objectIsBoreHole = false;

        }
        /// <summary>
        /// Gets or sets a <see cref="Object"/> to attach to the point. The object
        /// can be retrived later and inspected for possible identification and validity.
        /// </summary>
        public BoreHoleObject BoreHoleObject
        {
            get
            {
                //recognise the attached object
                if (objectIsBoreHole)
                {
                    // The cast is guarded by the flag, which was set from the exact type of o.
                    return (BoreHoleObject)o;
                    
                }
                
                //default
                return null;
            }
            set
            {
                // A null value is stored and clears the flag; a subclass instance is stored too,
                // but it fails the exact type check, so the getter then returns null.
                o = value;
                //recognise the attached object
                if (value != null && value.GetType() == typeof(BoreHoleObject))
                {
                    objectIsBoreHole = true;
                }
                else
                {
                    //default
                    objectIsBoreHole = false;
                }
            }
        }
        
    }
    /// <summary>
    /// Class for holding information about boreholes
    /// </summary>
    public class BoreHoleObject
    {
        /// <summary>
        /// Name of project
        /// </summary>
        public string project;
        /// <summary>
        /// Name of Sonding in project
        /// </summary>
        public string snr;
        /// <summary>
        /// Create <see cref="BoreHoleObject"/>
        /// </summary>
        public BoreHoleObject()
        {
 	 
        }
        /// <summary>
        /// Create <see cref="BoreHoleObject"/> with snr and project name.
        /// </summary>
        /// <param name="project">Name of project</param>
        /// <param name="snr">Name of Sonding</param>
        public BoreHoleObject(string project, string snr)
        {
            this.project = project;
            this.snr = snr;

        }

    }
}
