/*
 * Data holders for a box given by three points and for a noise-cube request. Each turns its fields
 * into indented JSON text through a Newtonsoft JObject.
 */
using Newtonsoft.Json.Linq;
using System.Windows.Media.Media3D;


namespace PCR
{
    public class Box
    {
        /// <summary>
        /// Always sized three, so the indexer below accepts only 0, 1 or 2 and throws
        /// IndexOutOfRangeException for anything else.
        /// </summary>
        PointXYZ[] pts;
        public bool isinside;
        public Box()
        {
            pts = new PointXYZ[3];
        }
        public Box(PointXYZ pt1, PointXYZ pt2, PointXYZ pt3)
        {
            pts = new PointXYZ[3];
            pts[0] = pt1;
            pts[1] = pt2;
            pts[2] = pt3;
        }
        public PointXYZ this[int i]
        {
            set { pts[i] = value; }
            get { return pts[i]; }
        }
        /// <summary>
        /// Produces an object with key "pts", an array of the three point arrays in index order,
        /// and key "isinside" holding the flag.
        /// </summary>
        public string ToJsonString()
        {
            JObject pcr_data = new JObject();
            JArray jarray = new JArray();
            foreach (var pt in this.pts)
            {
                jarray.Add(pt.ToJArray());
            }
            pcr_data["pts"] = jarray;
            pcr_data["isinside"] = isinside;
            return pcr_data.ToString();
        }
    }
    public class AddNoiseCube
    {
        public string method = "";
        public PointXYZ size;
        public PointXYZ translation;
        public RotationXYZW rotation;
        public int pointnum;
        public int max = 1;
        public int min = 0;
        public float mean;
        public float sigma;    
        public AddNoiseCube(PointXYZ a_size, PointXYZ a_translation, RotationXYZW a_rotation)
        {
            size = a_size;
            translation = a_translation;
            rotation = a_rotation;
        }
        public AddNoiseCube()
        {
            // Only size gets a value here (100 on each axis); translation, rotation and the
            // numeric fields keep their defaults until the caller sets them.
            size = new PointXYZ(100, 100, 100);
        }
        /// <summary>
        /// Keys come from nameof, so renaming any of these fields also renames its JSON key. The
        /// key order follows this initializer, and only these seven fields are written.
        /// </summary>
        public string ToJsonString()
        {
            JObject pcr_data = new JObject
            {
                { nameof(size), size.ToJArray() },
                { nameof(translation), translation.ToJArray() },
                { nameof(rotation), rotation.ToJArray() },
                { nameof(pointnum), pointnum },
                { nameof(mean), mean },
                { nameof(sigma), sigma },
                { nameof(method), method }
            };
            return pcr_data.ToString();
        }
    }
}
