// Stand-in for APPLIB1's Quaternion3D, which no package registry serves: only the members src/dmf.cs uses.
namespace APPLIB1
{
	public struct Quaternion3D
	{
		public float real;
		public float i;
		public float j;
		public float k;

		/// <summary>
		/// The scalar part comes first.
		/// </summary>
		public Quaternion3D( float real, float i, float j, float k )
		{
			this.real = real;
			this.i = i;
			this.j = j;
			this.k = k;
		}
	}
}
