using System.Drawing;
using System.Globalization;
using System.Resources;

namespace DalveLor.Properties
{
    /// <summary>The program's images (blank placeholders), from Resources.resx.</summary>
    internal class Resources
    {
        static ResourceManager resourceMan;
        static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("DalveLor.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap notExists_photo
        {
            get { return (Bitmap)ResourceManager.GetObject("notExists_photo", resourceCulture); }
        }

        internal static Bitmap Male
        {
            get { return (Bitmap)ResourceManager.GetObject("Male", resourceCulture); }
        }

        internal static Bitmap Female
        {
            get { return (Bitmap)ResourceManager.GetObject("Female", resourceCulture); }
        }

        internal static Bitmap Handicapped
        {
            get { return (Bitmap)ResourceManager.GetObject("Handicapped", resourceCulture); }
        }

        internal static Bitmap RightHand
        {
            get { return (Bitmap)ResourceManager.GetObject("RightHand", resourceCulture); }
        }

        internal static Bitmap LeftHand
        {
            get { return (Bitmap)ResourceManager.GetObject("LeftHand", resourceCulture); }
        }

        internal static Bitmap download
        {
            get { return (Bitmap)ResourceManager.GetObject("download", resourceCulture); }
        }

        internal static Bitmap sync
        {
            get { return (Bitmap)ResourceManager.GetObject("sync", resourceCulture); }
        }

        internal static Bitmap upload
        {
            get { return (Bitmap)ResourceManager.GetObject("upload", resourceCulture); }
        }

        internal static Bitmap updates
        {
            get { return (Bitmap)ResourceManager.GetObject("updates", resourceCulture); }
        }

        internal static Bitmap reports
        {
            get { return (Bitmap)ResourceManager.GetObject("reports", resourceCulture); }
        }

        internal static Bitmap enroll
        {
            get { return (Bitmap)ResourceManager.GetObject("enroll", resourceCulture); }
        }

        internal static Bitmap EnrollFinger1
        {
            get { return (Bitmap)ResourceManager.GetObject("EnrollFinger1", resourceCulture); }
        }

        internal static Bitmap ChangeCourseBatch__2_
        {
            get { return (Bitmap)ResourceManager.GetObject("ChangeCourseBatch__2_", resourceCulture); }
        }

        internal static Bitmap Update
        {
            get { return (Bitmap)ResourceManager.GetObject("Update", resourceCulture); }
        }

        internal static Bitmap ImageNotAvailable
        {
            get { return (Bitmap)ResourceManager.GetObject("ImageNotAvailable", resourceCulture); }
        }
    }
}
