using Newtonsoft.Json.Linq;

namespace PCR
{
    /// <summary>
    /// A point or size in the kernel's coordinates, sent to the host as [x, y, z].
    /// </summary>
    public class PointXYZ
    {
        public float x;
        public float y;
        public float z;

        public PointXYZ(float a_x, float a_y, float a_z)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        public JArray ToJArray()
        {
            return new JArray(x, y, z);
        }
    }

    /// <summary>
    /// A rotation as a quaternion, sent to the host as [x, y, z, w].
    /// </summary>
    public class RotationXYZW
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public RotationXYZW(float a_x, float a_y, float a_z, float a_w)
        {
            x = a_x;
            y = a_y;
            z = a_z;
            w = a_w;
        }

        public JArray ToJArray()
        {
            return new JArray(x, y, z, w);
        }
    }
}
