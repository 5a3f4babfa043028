// Stand-in for APPLIB1's Vector3D, which no package registry serves: only the members src/dmf.cs uses.
namespace APPLIB1
{
	public struct Vector3D
	{
		public float X;
		public float Y;
		public float Z;

		public static readonly Vector3D Zero = new Vector3D( 0, 0, 0 );
		public static readonly Vector3D One = new Vector3D( 1, 1, 1 );

		public Vector3D( float x, float y, float z )
		{
			X = x;
			Y = y;
			Z = z;
		}
	}
}
