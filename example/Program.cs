/*
 * Assembles a one-triangle model with a skeleton, material, attachment and a moved instance, then
 * serializes the scene with Json.NET. Shared parts are linked through Set… and AddToCollection
 * calls that take the scene, which SceneTests expects to add each object to the scene's list once
 * and keep its position as an id.
 */
using System;
using System.IO;
using DMF;
using APPLIB1;
using Newtonsoft.Json;

// Builds a small scene through the library's own calls and writes its DMF JSON to the path given
// as the first argument, or to standard output when none is given.
public static class Program
{
	public static void Main( string[] args )
	{
		DMFSceneFile scene = new DMFSceneFile( new DMFSceneMetaData( "DMF example", 1 ) );
		DMFCollection props = new DMFCollection( "props" );
		scene.Collections.Add( props );

		// One triangle: position and normal interleaved, 24 bytes a vertex, then three 16-bit indices.
		float[] vertices = { 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0, 1 };
		ushort[] indices = { 0, 1, 2 };
		// 18 floats at 4 bytes plus 3 indices at 2 bytes give 72 + 6 = 78 bytes, the buffer size
		// the serialization test checks.
		byte[] bytes = new byte[vertices.Length * sizeof( float ) + indices.Length * sizeof( ushort )];
		Buffer.BlockCopy( vertices, 0, bytes, 0, vertices.Length * sizeof( float ) );
		// The indices start at byte 72, straight after the vertex data, and the index view below
		// must match that offset.
		Buffer.BlockCopy( indices, 0, bytes, vertices.Length * sizeof( float ), indices.Length * sizeof( ushort ) );
		DMFInternalBuffer buffer = new DMFInternalBuffer( "triangle", bytes );

		DMFBufferView vertexView = new DMFBufferView( 0, vertices.Length * sizeof( float ) );
		vertexView.SetBuffer( buffer, scene );
		DMFBufferView indexView = new DMFBufferView( vertices.Length * sizeof( float ), indices.Length * sizeof( ushort ) );
		indexView.SetBuffer( buffer, scene );

		DMFPrimitive primitive = new DMFPrimitive( 3, 0, 2, 3, 0, 2, 2, DMFVertexBufferType.SINGLE_BUFFER );
		// Each attribute is 3 floats (12 bytes) inside a 24-byte interleaved vertex, with normals
		// starting 12 bytes in.
		DMFVertexAttribute position = new DMFVertexAttribute( DMFSemantic.POSITION, 3, DMFComponentType.FLOAT, 12, 24, 0 );
		DMFVertexAttribute normal = new DMFVertexAttribute( DMFSemantic.NORMAL, 3, DMFComponentType.FLOAT, 12, 24, 12 );
		position.SetBufferView( vertexView, scene );
		normal.SetBufferView( vertexView, scene );
		primitive.SetIndexBufferView( indexView, scene );
		primitive.VertexAttributes["POSITION"] = position;
		primitive.VertexAttributes["NORMAL"] = normal;
		DMFMaterial material = new DMFMaterial( "red", "default" );
		material.TextureIds["albedo"] = 0;
		material.TextureDescriptors.Add( new DMFTextureDescriptor( 0, "rgb", "albedo" ) );
		primitive.SetMaterial( material, scene );

		DMFMesh mesh = new DMFMesh();
		mesh.Primitives.Add( primitive );
		DMFModel model = new DMFModel( "triangle", mesh );
		model.Transform = new DMFTransform();

		DMFSkeleton skeleton = new DMFSkeleton();
		skeleton.NewBone( "root", new DMFTransform(), -1 );
		// NewBone appends, so root is bone 0 and becomes the parent of tip; FindBoneId returns a
		// nullable id, hence Value.
		skeleton.NewBone( "tip", new DMFTransform( new Vector3D( 0, 1, 0 ), Vector3D.One, new Quaternion3D( 1, 0, 0, 0 ) ), skeleton.FindBoneId( "root" ).Value );
		model.SetSkeleton( skeleton, scene );
		model.Children.Add( new DMFAttachmentNode( "marker", "tip", new DMFTransform() ) );
		model.AddToCollection( props, scene );
		scene.Models.Add( model );

		// The instance refers to the model by its index in scene.Models, so the model has to be
		// added first.
		DMFInstance copy = new DMFInstance( "triangle copy", scene.Models.IndexOf( model ) );
		// Quaternion3D takes the scalar first, so (1,0,0,0) is no rotation and the copy is only
		// moved 2 along X.
		copy.Transform = new DMFTransform( new Vector3D( 2, 0, 0 ), Vector3D.One, new Quaternion3D( 1, 0, 0, 0 ) );
		scene.Models.Add( copy );

		string json = JsonConvert.SerializeObject( scene, Formatting.Indented );
		if( args.Length > 0 )
		{
			File.WriteAllText( args[0], json );
		}
		else
		{
			Console.WriteLine( json );
		}
	}
}
