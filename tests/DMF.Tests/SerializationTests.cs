/*
 * Checks the JSON form the DMF converters produce. Component types are written as their names, and
 * transforms as plain arrays with the quaternion scalar last. Internal buffers are written as
 * base64 of zlib-compressed bytes together with their uncompressed size. The example program's
 * whole scene is also checked, with each id followed to the entry it indexes.
 */
using System;
using System.IO;
using System.IO.Compression;
using DMF;
using APPLIB1;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

public class SerializationTests
{
	[Fact]
	public void ElementTypeIsWrittenAndReadByItsNameAndNullIsRefused()
	{
		DMFVertexAttribute attribute = new DMFVertexAttribute( DMFSemantic.NORMAL, 3, DMFComponentType.HALF_FLOAT );
		string json = JsonConvert.SerializeObject( attribute );
		// The component type is written as its name string and read back to the same shared
		// instance.
		Assert.Equal( "HALF_FLOAT", (string)JObject.Parse( json )["elementType"] );
		Assert.Same( DMFComponentType.HALF_FLOAT, JsonConvert.DeserializeObject<DMFVertexAttribute>( json ).ElementType );

		// A null name on reading and a null value on writing both raise
		// JsonSerializationException.
		Assert.Throws<JsonSerializationException>( () => JsonConvert.DeserializeObject<DMFVertexAttribute>( json.Replace( "\"HALF_FLOAT\"", "null" ) ) );
		Assert.Throws<JsonSerializationException>( () => new DMFComponentTypeConverter().WriteJson( new JsonTextWriter( new StringWriter() ), null, JsonSerializer.CreateDefault() ) );
	}

	[Fact]
	public void TransformIsWrittenAsArraysAndReadBack()
	{
		DMFTransform transform = new DMFTransform( new Vector3D( 1, -2, 3.5f ), new Vector3D( 2, 2, 2 ), new Quaternion3D( 0.5f, 0.25f, -0.5f, 0.75f ) );
		string json = JsonConvert.SerializeObject( transform );
		// Rotation is written as [i, j, k, real], so the constructor's (0.5, 0.25, -0.5, 0.75)
		// comes out as [0.25,-0.5,0.75,0.5].
		Assert.Equal( "{\"position\":[1.0,-2.0,3.5],\"scale\":[2.0,2.0,2.0],\"rotation\":[0.25,-0.5,0.75,0.5]}", json );
		DMFTransform read = JsonConvert.DeserializeObject<DMFTransform>( json );
		Assert.Equal( transform.Position, read.Position );
		Assert.Equal( transform.Scale, read.Scale );
		Assert.Equal( transform.Rotation, read.Rotation );

		// A null component reads as 0, and [0,0,0,1] becomes Quaternion3D(1,0,0,0); the result
		// writes the same JSON as a default DMFTransform.
		DMFTransform identity = JsonConvert.DeserializeObject<DMFTransform>( "{\"position\":[0,null,0],\"scale\":[1,1,1],\"rotation\":[0,0,0,1]}" );
		Assert.Equal( new Quaternion3D( 1, 0, 0, 0 ), identity.Rotation );
		Assert.Equal( Vector3D.Zero, identity.Position );
		Assert.Equal( JsonConvert.SerializeObject( identity ), JsonConvert.SerializeObject( new DMFTransform() ) );
	}

	[Fact]
	public void InternalBufferIsEmbeddedAsBase64OfZlibAndReadBack()
	{
		byte[] data = { 1, 2, 3, 2, 1 };
		string json = JsonConvert.SerializeObject( new DMFInternalBuffer( "bytes", data ) );
		JObject written = JObject.Parse( json );
		// size holds the uncompressed length, 5, not the length of the encoded text.
		Assert.Equal( 5, (int)written["size"] );
		using( var inflated = new MemoryStream() )
		{
			// Decoding the base64 and inflating it with ZLibStream must give back the original
			// bytes.
			using( var zlib = new ZLibStream( new MemoryStream( Convert.FromBase64String( (string)written["data"] ) ), CompressionMode.Decompress ) )
			{
				zlib.CopyTo( inflated );
			}
			Assert.Equal( data, inflated.ToArray() );
		}
		Assert.Equal( data, JsonConvert.DeserializeObject<DMFInternalBuffer>( json ).Data );

		Assert.Throws<JsonSerializationException>( () => new DMFInternalBuffer.DMFInternalBufferDataConverter().WriteJson( new JsonTextWriter( new StringWriter() ), null, JsonSerializer.CreateDefault() ) );
		// Reading a null or non-base64 data field raises ArgumentNullException or FormatException
		// rather than a JSON exception.
		Assert.Throws<ArgumentNullException>( () => JsonConvert.DeserializeObject<DMFInternalBuffer>( "{\"name\":\"bytes\",\"data\":null}" ) );
		Assert.Throws<FormatException>( () => JsonConvert.DeserializeObject<DMFInternalBuffer>( "{\"name\":\"bytes\",\"data\":\"not base64!\"}" ) );
	}

	[Fact]
	public void ExampleSceneIsWrittenWithEveryIdPointingAtItsEntryAndItsModelReadsBack()
	{
		string path = Path.GetTempFileName();
		// The example writes into a temporary file, which is parsed and then deleted before the
		// checks.
		Program.Main( new[] { path } );
		JObject scene = JObject.Parse( File.ReadAllText( path ) );
		File.Delete( path );

		Assert.Equal( "DMF example", (string)scene["metadata"]["generator"] );
		JToken model = scene["models"][0];
		JToken primitive = model["mesh"]["primitives"][0];
		JToken position = primitive["vertexAttributes"]["POSITION"];
		// Each id is an index into the matching top-level array of the scene, so every lookup here
		// checks that an id points at the right entry.
		JToken vertexView = scene["bufferViews"][(int)position["bufferViewId"]];
		Assert.Equal( (int)position["bufferViewId"], (int)primitive["vertexAttributes"]["NORMAL"]["bufferViewId"] );
		Assert.Equal( 6, (int)scene["bufferViews"][(int)primitive["indexBufferViewId"]]["size"] );
		Assert.Equal( "triangle", (string)scene["buffers"][(int)vertexView["bufferId"]]["name"] );
		// 78 is the 72 vertex bytes plus the 6 index bytes.
		Assert.Equal( 78, (int)scene["buffers"][(int)vertexView["bufferId"]]["size"] );
		JToken material = scene["materials"][(int)primitive["materialId"]];
		Assert.Equal( "red", (string)material["name"] );
		Assert.Equal( 0, (int)material["textureIds"]["albedo"] );
		Assert.Equal( "albedo", (string)material["textureDescriptors"][0]["usageType"] );
		Assert.Equal( "tip", (string)scene["skeletons"][(int)model["skeletonId"]]["bones"][1]["name"] );
		Assert.Equal( "props", (string)scene["collections"][(int)model["collectionIds"][0]]["name"] );
		// Node types are written as integers.
		Assert.Equal( (int)DMFNodeType.ATTACHMENT, (int)model["children"][0]["type"] );
		Assert.Equal( "tip", (string)model["children"][0]["boneName"] );
		Assert.Equal( "triangle", (string)scene["models"][(int)scene["models"][1]["instanceId"]]["name"] );
		Assert.Equal( (int)DMFNodeType.INSTANCE, (int)scene["models"][1]["type"] );

		// Reading the model back on its own restores the enums, the shared FLOAT instance, the
		// attribute offset and the transform scale.
		DMFModel read = JsonConvert.DeserializeObject<DMFModel>( model.ToString() );
		Assert.Equal( "triangle", read.Name );
		Assert.Equal( DMFNodeType.MODEL, read.Type );
		DMFVertexAttribute normal = read.Mesh.Primitives[0].VertexAttributes["NORMAL"];
		Assert.Equal( DMFSemantic.NORMAL, normal.Semantic );
		Assert.Same( DMFComponentType.FLOAT, normal.ElementType );
		Assert.Equal( 12, normal.Offset );
		Assert.Equal( Vector3D.One, read.Transform.Scale );
	}
}
