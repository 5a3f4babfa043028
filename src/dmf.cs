/*
 * Defines a JSON-serializable scene description whose root, DMFSceneFile, holds flat lists of
 * collections, nodes, skeletons, buffer views, buffers and materials, while other objects refer to
 * entries in those lists by integer index. The Set methods on primitives, attributes, models and
 * buffer views add their target to the matching scene list when it is absent and then store its
 * list position, so they must be called against the scene that is later serialized. Transforms,
 * component types and inline buffer data pass through custom Json.NET converters that write
 * compact number arrays, a name string, or zlib-compressed base64 text, and read the same forms
 * back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DMF;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using APPLIB1;
using System.IO;
using zlib;


namespace DMF
{
    /// <summary>
    /// Writes a Quaternion3D as a four-number JSON array in the order i, j, k, real instead of as
    /// an object.
    /// </summary>
    public class QuaternionArrayConverter : JsonConverter<Quaternion3D>
    {
        public override void WriteJson(JsonWriter writer, Quaternion3D value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            writer.WriteValue(value.i);
            writer.WriteValue(value.j);
            writer.WriteValue(value.k);
            writer.WriteValue(value.real);
            writer.WriteEndArray();
        }
        /// <summary>
        /// Json.NET calls this with the reader on the array's start token; each ReadAsDouble
        /// advances one element, so the four reads take i, j, k and real in the order WriteJson
        /// wrote them, and a null element becomes 0.
        /// </summary>
        public override Quaternion3D ReadJson(JsonReader reader, Type objectType, Quaternion3D existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            float i = (float)(reader.ReadAsDouble() ?? 0);
            float j = (float)(reader.ReadAsDouble() ?? 0);
            float k = (float)(reader.ReadAsDouble() ?? 0);
            float w = (float)(reader.ReadAsDouble() ?? 0);
            // Consumes the closing bracket so the reader ends on the last token of this value,
            // which Json.NET needs before it continues with the next property.
            reader.Read();
            // The fourth array element, read into w, is passed as the first constructor argument,
            // ahead of i, j and k.
            return new Quaternion3D(w, i, j, k);
        }
    }
}

/// <summary>
/// Carries the generator string and integer format version written under "metadata" at the scene
/// root.
/// </summary>
public class DMFSceneMetaData
{
	[JsonProperty( "generator" )] public string Generator;
	[JsonProperty( "version" )] public int Version;

	public DMFSceneMetaData( string generator, int version )
	{
		Generator = generator;
		Version = version;
	}
}

namespace DMF
{
    /// <summary>
    /// Ties a vertex range and an index range to their vertex attributes, index buffer view and
    /// optional material; the integer ids are positions in the owning scene's lists.
    /// </summary>
    public class DMFPrimitive
    {
        [JsonProperty("groupingId")] public int GroupingId;

        [JsonProperty("vertexCount")] public int VertexCount;
        [JsonProperty("vertexStart")] public int VertexStart;
        [JsonProperty("vertexEnd")] public int VertexEnd;

        [JsonProperty("indexCount")] public int IndexCount;
        [JsonProperty("indexStart")] public int IndexStart;
        [JsonProperty("indexEnd")] public int IndexEnd;
        [JsonProperty("indexSize")] public int IndexSize;

        [JsonProperty("indexBufferViewId")] public int IndexBufferViewId;

        /// <summary>
        /// Nullable so a primitive without a material stays null until SetMaterial assigns an
        /// index.
        /// </summary>
        [JsonProperty("materialId")] public int? MaterialId;

        [JsonProperty("vertexType")] public DMFVertexBufferType VertexType;

        [JsonProperty("vertexAttributes")] public Dictionary<string, DMFVertexAttribute> VertexAttributes = new Dictionary<string, DMFVertexAttribute>();

        public DMFPrimitive( int vertexCount, int vertexStart, int vertexEnd, int indexCount, int indexStart, int indexEnd, int indexSize, DMFVertexBufferType vertexType )
        {
            VertexCount = vertexCount;
            VertexStart = vertexStart;
            VertexEnd = vertexEnd;
            IndexCount = indexCount;
            IndexStart = indexStart;
            IndexEnd = indexEnd;
            IndexSize = indexSize;
            VertexType = vertexType;
        }

        /// <summary>
        /// Adds the view only if absent, then takes its position; Contains and IndexOf compare by
        /// reference because DMFBufferView does not override Equals. With two views already in the
        /// scene, a new view is appended and gets id 2, and calling again with that same object
        /// returns 2 again.
        /// </summary>
        public void SetIndexBufferView( DMFBufferView indexBufferView, DMFSceneFile scene )
        {
            if( !scene.BufferViews.Contains( indexBufferView ) )
            {
                scene.BufferViews.Add( indexBufferView );
            }
            IndexBufferViewId = scene.BufferViews.IndexOf( indexBufferView );
        }

        /// <summary>
        /// Same add-if-absent pattern against scene.Materials, so two distinct material objects
        /// with equal names still get separate ids.
        /// </summary>
        public void SetMaterial( DMFMaterial material, DMFSceneFile scene )
        {
            if( !scene.Materials.Contains( material ) )
            {
                scene.Materials.Add( material );
            }
            MaterialId = scene.Materials.IndexOf( material );
        }
    }
}
namespace DMF
{
    /// <summary>
    /// TextureIds maps a string key to a texture id and TextureDescriptors pair texture ids with
    /// channel and usage strings; this class only initialises them empty.
    /// </summary>
    public class DMFMaterial
	{
		[JsonProperty( "name" )] public string Name;
		[JsonProperty( "type" )] public string Type;
		[JsonProperty( "textureIds" )] public Dictionary<string, int> TextureIds = new Dictionary<string, int>();
		[JsonProperty( "textureDescriptors" )] public List<DMFTextureDescriptor> TextureDescriptors = new List<DMFTextureDescriptor>();

		public DMFMaterial( string name, string type )
		{
			Name = name;
			Type = type;
		}
	}
}
namespace DMF
{
    public class DMFSkeleton
	{
		[JsonProperty( "bones" )] public List<DMFBone> Bones = new List<DMFBone>();

		/// <summary>
		/// Appends, so the new bone's id is the bone count before the call; names are not checked
		/// for duplicates.
		/// </summary>
		public DMFBone NewBone( string name, DMFTransform transform, int parentId )
		{
			DMFBone newBone = new DMFBone( name, transform, parentId );
			Bones.Add( newBone );
			return newBone;
		}

		/// <summary>
		/// Returns the first bone whose name matches exactly (ordinal, case-sensitive), or null
		/// when none does.
		/// </summary>
		public DMFBone FindBone( string name )
		{
			return Bones.FirstOrDefault( bone => bone.Name == name );
		}

		/// <summary>
		/// Linear scan that returns the first matching index, so with duplicate names the earlier
		/// bone wins; a miss gives null rather than -1.
		/// </summary>
		public int? FindBoneId( string name )
		{
			for( int i = 0; i < Bones.Count; i++ )
			{
				if( Bones[i].Name == name )
				{
					return i;
				}
			}
			return null;
		}
	}
}
/// <summary>
/// Base scene node with a transform, child nodes forming a tree, and collection ids; the protected
/// constructor lets derived kinds set their own DMFNodeType, while the public one fixes NODE.
/// Neither constructor sets Transform, so it stays null until assigned.
/// </summary>
public class DMFNode
{
	[JsonProperty( "type" )] public DMFNodeType Type;
	[JsonProperty( "name" )] public string Name;
	[JsonProperty( "transform" )] public DMFTransform Transform;
	[JsonProperty( "children" )] public List<DMFNode> Children = new List<DMFNode>();
	[JsonProperty( "collectionIds" )] public List<int> CollectionIds = new List<int>();

	protected DMFNode( string name, DMFNodeType type )
	{
		Name = name;
		Type = type;
	}

	public DMFNode( string name ) : this( name, DMFNodeType.NODE )
	{
	}

	/// <summary>
	/// Stores the collection's index without adding it, so the collection must already be in
	/// scene.Collections, or else List.IndexOf yields -1 and -1 is stored. Repeated calls append
	/// the same id again.
	/// </summary>
	public void AddToCollection( DMFCollection collection, DMFSceneFile scene )
	{
		CollectionIds.Add( scene.Collections.IndexOf( collection ));
	}
}
namespace DMF
{
    public class DMFVertexAttribute
    {
        [JsonProperty( "semantic" )] public DMFSemantic Semantic;
        [JsonProperty( "elementCount" )] public int ElementCount;
        /// <summary>
        /// Goes through DMFComponentTypeConverter, so it is written as the type's serialized name
        /// string.
        /// </summary>
        [JsonProperty( "elementType" ), JsonConverter( typeof( DMFComponentTypeConverter ) )] public DMFComponentType ElementType;
        [JsonProperty( "size" )] public int Size;
        /// <summary>
        /// Stride and Offset stay null unless the five- or six-argument constructors set them.
        /// </summary>
        [JsonProperty( "stride" )] public int? Stride;
        [JsonProperty( "offset" )] public int? Offset;
        [JsonProperty( "bufferViewId" )] public int BufferViewId;

        /// <summary>
        /// Derives Size from the component type: three FLOAT components give 4 × 3 = 12, and two
        /// UNSIGNED_SHORT_NORMALIZED give 2 × 2 = 4.
        /// </summary>
        public DMFVertexAttribute( DMFSemantic semantic, int elementCount, DMFComponentType elementType )
        {
            Semantic = semantic;
            ElementCount = elementCount;
            ElementType = elementType;
            Size = elementType.Size * elementCount;
        }

        public DMFVertexAttribute( DMFSemantic semantic, int elementCount, DMFComponentType elementType, int size )
        {
            Semantic = semantic;
            ElementCount = elementCount;
            ElementType = elementType;
            Size = size;
        }

        public DMFVertexAttribute( DMFSemantic semantic, int elementCount, DMFComponentType elementType, int size, int? stride )
        {
            Semantic = semantic;
            ElementCount = elementCount;
            ElementType = elementType;
            Size = size;
            Stride = stride;
        }

        /// <summary>
        /// Json.NET uses this constructor when reading, matching parameter names to the JSON
        /// properties; bufferViewId is not a parameter and is set on the field afterwards.
        /// </summary>
        [JsonConstructor]
        public DMFVertexAttribute( DMFSemantic semantic, int elementCount, DMFComponentType elementType, int size, int? stride, int? offset )
        {
            Semantic = semantic;
            ElementCount = elementCount;
            ElementType = elementType;
            Size = size;
            Stride = stride;
            Offset = offset;
        }

        /// <summary>
        /// Same add-if-absent pattern as DMFPrimitive.SetIndexBufferView, so several attributes
        /// handed the same view object share one id.
        /// </summary>
        public void SetBufferView( DMFBufferView bufferView, DMFSceneFile scene )
        {
            if( !scene.BufferViews.Contains( bufferView ) )
            {
                scene.BufferViews.Add( bufferView );
            }
            BufferViewId = scene.BufferViews.IndexOf( bufferView );
        }
    }
}
namespace DMF
{
    /// <summary>
    /// Channels and UsageType are free-form strings carried through unchanged.
    /// </summary>
    public class DMFTextureDescriptor
	{
		[JsonProperty( "textureId" )] public int TextureId;
		[JsonProperty( "channels" )] public string Channels;
		[JsonProperty( "usageType" )] public string UsageType;

		public DMFTextureDescriptor( int textureId, string channels, string usageType )
		{
			TextureId = textureId;
			Channels = channels;
			UsageType = usageType;
		}
	}
}
namespace DMF
{
	/// <summary>
	/// LocalSpace is not set by the constructor, so it is false unless assigned or read from JSON.
	/// </summary>
	public class DMFBone
	{
		[JsonProperty( "name" )] public string Name;
		[JsonProperty( "transform" )] public DMFTransform Transform;
		[JsonProperty( "parentId" )] public int ParentId;
		[JsonProperty( "localSpace" )] public bool LocalSpace;

		public DMFBone( string name, DMFTransform transform, int parentId )
		{
			Name = name;
			Transform = transform;
			ParentId = parentId;
		}
	}
}
namespace DMF
{
    /// <summary>
    /// Node of type INSTANCE carrying an integer InstanceId alongside the base node fields.
    /// </summary>
    public class DMFInstance : DMFNode
	{
		[JsonProperty( "instanceId" )] public int InstanceId;

		public DMFInstance( string name, int instanceId ) : base( name, DMFNodeType.INSTANCE )
		{
			InstanceId = instanceId;
		}
	}
}
namespace DMF
{
	/// <summary>
	/// Abstract base for entries of scene.Buffers; Size stays 0 here and is set by derived types
	/// such as DMFInternalBuffer.
	/// </summary>
	public abstract class DMFBuffer
	{
		[JsonProperty( "name" )] public string Name;
		[JsonProperty( "size" )] public int Size;

		protected DMFBuffer( string name )
		{
			Name = name;
		}
	}
}
namespace DMF
{
	/// <summary>
	/// Names its bone by string rather than index and, unlike DMFNode's constructors, sets
	/// Transform at construction.
	/// </summary>
	public class DMFAttachmentNode : DMFNode
	{
		[JsonProperty("boneName")] public string BoneName;
		public DMFAttachmentNode(string name, string boneName, DMFTransform transform) : base(name, DMFNodeType.ATTACHMENT)
		{
			BoneName = boneName;
			Transform = transform;
		}
	}
}
namespace DMF
{
    /// <summary>
    /// Same array form as QuaternionArrayConverter with three elements X, Y, Z; on read a null
    /// element becomes 0, and the final Read consumes the closing bracket.
    /// </summary>
    public class Vector3ArrayConverter : JsonConverter<Vector3D>
    {
        public override void WriteJson(JsonWriter writer, Vector3D value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            writer.WriteValue(value.X);
            writer.WriteValue(value.Y);
            writer.WriteValue(value.Z);
            writer.WriteEndArray();
        }
        public override Vector3D ReadJson(JsonReader reader, Type objectType, Vector3D existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            float x = (float)(reader.ReadAsDouble() ?? 0);
            float y = (float)(reader.ReadAsDouble() ?? 0);
            float z = (float)(reader.ReadAsDouble() ?? 0);
            reader.Read();
            return new Vector3D(x, y, z);
        }
    }
}
namespace DMF
{
    /// <summary>
    /// Json.NET writes the int keys of BoneRemapTable as JSON property-name strings.
    /// </summary>
    public class DMFMesh
	{
		[JsonProperty("boneRemapTable")] public Dictionary<int, int> BoneRemapTable = new Dictionary<int, int>();
		[JsonProperty("primitives")] public List<DMFPrimitive> Primitives = new List<DMFPrimitive>();
	}
}
namespace DMF
{
    /// <summary>
    /// Writes a component type as its SerializedName and reads it back through FromString; null in
    /// either direction throws JsonSerializationException instead of producing null.
    /// </summary>
    public class DMFComponentTypeConverter : JsonConverter<DMFComponentType>
    {
        public override void WriteJson(JsonWriter writer, DMFComponentType value, JsonSerializer serializer)
        {
            if( value == null )
            {
                throw new JsonSerializationException( "Value required" );
            }
            writer.WriteValue( value.SerializedName );
        }
        public override DMFComponentType ReadJson(JsonReader reader, Type objectType, DMFComponentType existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Casts the current token's value to string, so a number token here fails the cast
            // rather than being looked up.
            string text = (string)reader.Value;
            if( text == null )
            {
                throw new JsonSerializationException( "Value required" );
            }
            return DMFComponentType.FromString( text );
        }
    }
}

/// <summary>
/// A closed set of static instances behind a private constructor, so a given kind is one shared
/// object; Size is the per-component value DMFVertexAttribute multiplies by element count.
/// </summary>
public class DMFComponentType
{
    public string TypeName;
    public string SerializedName;
    public int Size;

    public static readonly DMFComponentType SIGNED_SHORT_NORMALIZED = new DMFComponentType("SignedShortNormalized", 2, "SIGNED_SHORT_NORMALIZED");
    public static readonly DMFComponentType FLOAT = new DMFComponentType("Float", 4, "FLOAT");
    public static readonly DMFComponentType HALF_FLOAT = new DMFComponentType("HalfFloat", 2, "HALF_FLOAT");
    public static readonly DMFComponentType UNSIGNED_BYTE_NORMALIZED = new DMFComponentType("UnsignedByteNormalized", 1, "UNSIGNED_BYTE_NORMALIZED");
    public static readonly DMFComponentType SIGNED_SHORT = new DMFComponentType("SignedShort", 2, "SIGNED_SHORT");
    public static readonly DMFComponentType UNSIGNED_SHORT = new DMFComponentType("UnsignedShort", 2, "UNSIGNED_SHORT");
    public static readonly DMFComponentType UNSIGNED_SHORT_NORMALIZED = new DMFComponentType("UnsignedShortNormalized", 2, "UNSIGNED_SHORT_NORMALIZED");
    public static readonly DMFComponentType X10Y10Z10W2NORMALIZED = new DMFComponentType("X10Y10Z10W2Normalized", 4, "X10Y10Z10W2NORMALIZED");
    public static readonly DMFComponentType UNSIGNED_BYTE = new DMFComponentType("UnsignedByte", 1, "UNSIGNED_BYTE");

    private DMFComponentType(string name, int size, string serializedName)
    {
        TypeName = name;
        SerializedName = serializedName;
        Size = size;
    }

    /// <summary>
    /// Lists all nine instances in declaration order, and FromString searches only this sequence,
    /// so a new instance must also be added here to be readable.
    /// </summary>
    public static IEnumerable<DMFComponentType> GetAllOptions()
    {
        return new[]
        {
            SIGNED_SHORT_NORMALIZED,
            FLOAT,
            HALF_FLOAT,
            UNSIGNED_BYTE_NORMALIZED,
            SIGNED_SHORT,
            UNSIGNED_SHORT,
            UNSIGNED_SHORT_NORMALIZED,
            X10Y10Z10W2NORMALIZED,
            UNSIGNED_BYTE
        };
    }

    /// <summary>
    /// Case-insensitive ordinal match on SerializedName, so "float" and "FLOAT" both return FLOAT;
    /// an unmatched string throws ArgumentOutOfRangeException with the text as its parameter name.
    /// </summary>
    public static DMFComponentType FromString(string text)
    {
        foreach (var type in GetAllOptions())
        {
            if (string.Equals(type.SerializedName, text, StringComparison.OrdinalIgnoreCase))
            {
                return type;
            }
        }
        throw new ArgumentOutOfRangeException(text, $"Enum constant not present for {nameof(DMFComponentType)}: {text}");
    }

    /// <summary>
    /// Matches the converter's output, so printed values and JSON show the same name.
    /// </summary>
    public override string ToString()
    {
        return SerializedName;
    }
}
namespace DMF
{
    /// <summary>
    /// Mesh is readonly and set only by the constructor; SkeletonId stays null until SetSkeleton
    /// runs.
    /// </summary>
    public class DMFModel : DMFNode
	{
		[JsonProperty("mesh")] public readonly DMFMesh Mesh;
		[JsonProperty("skeletonId")] public int? SkeletonId;

		public DMFModel(string name, DMFMesh mesh) : base(name, DMFNodeType.MODEL)
		{
			Mesh = mesh;
		}

		/// <summary>
		/// Same add-if-absent pattern against scene.Skeletons, storing the skeleton's list
		/// position.
		/// </summary>
		public void SetSkeleton( DMFSkeleton skeleton, DMFSceneFile scene )
		{
			if( !scene.Skeletons.Contains( skeleton ) )
			{
				scene.Skeletons.Add( skeleton );
			}
			SkeletonId = scene.Skeletons.IndexOf( skeleton );
		}
	}
}
namespace DMF
{
    /// <summary>
    /// Buffer whose bytes are embedded in the JSON itself, through the nested converter.
    /// </summary>
    public class DMFInternalBuffer : DMFBuffer
	{
		[JsonProperty( "data" )]
      [JsonConverter( typeof( DMFInternalBufferDataConverter ) )]
      public byte[] Data;

		public DMFInternalBuffer( string name, byte[] data ) : base( name )
		{
			Data = data;
			// Records the uncompressed length, or 0 for a null array.
			Size = data?.Length ?? 0;
		}

      public class DMFInternalBufferDataConverter : JsonConverter<byte[]>
      {
         /// <summary>
         /// Compresses at Z_BEST_SPEED and base64-encodes the result into one JSON string; null
         /// data throws instead of being written as null.
         /// </summary>
         public override void WriteJson(JsonWriter writer, byte[] value, JsonSerializer serializer)
         {
            if( value == null )
            {
               throw new JsonSerializationException( "Value required" );
            }

            using( var compressedOutput = new MemoryStream() )
            {
               using( ZOutputStream zOutput = new ZOutputStream(compressedOutput, zlibConst.Z_BEST_SPEED ) )
               {
                  zOutput.Write( value, 0, value.Length );
                  zOutput.Flush();
               }

               // Read only after the zlib stream's using block has ended, so its final output is
               // in the MemoryStream; MemoryStream.ToArray still works after the stream is closed.
               byte[] compressedBytes = compressedOutput.ToArray();
               string base64String = Convert.ToBase64String( compressedBytes );
               writer.WriteValue( base64String );
            }
         }
         /// <summary>
         /// Reverses WriteJson by decoding the base64 text and writing the compressed bytes through
         /// a ZOutputStream built without a level, which in this zlib port inflates. A null token
         /// makes Convert.FromBase64String throw ArgumentNullException.
         /// </summary>
         public override byte[] ReadJson(JsonReader reader, Type objectType, byte[] existingValue, bool hasExistingValue, JsonSerializer serializer)
         {
            string base64String = (string)reader.Value;

            byte[] compressedBytes = Convert.FromBase64String( base64String );
            
            using( var decompressedOutput = new MemoryStream() )
            {
               using( ZOutputStream zInflate = new ZOutputStream( decompressedOutput ) )
               {
                  zInflate.Write( compressedBytes, 0, compressedBytes.Length );
                  zInflate.Flush();
               }
               // Taken after the inner using ends, so the inflater has written all of its output.
               return decompressedOutput.ToArray();
            }
         }
      }

	}
}
namespace DMF
{
	/// <summary>
	/// Position and scale serialize as three-number arrays and rotation as a four-number array
	/// through the converters above.
	/// </summary>
	public class DMFTransform
	{
		[JsonProperty( "position" ), JsonConverter( typeof( Vector3ArrayConverter ) )] public APPLIB1.Vector3D Position;
		[JsonProperty( "scale" ), JsonConverter( typeof( Vector3ArrayConverter ) )] public APPLIB1.Vector3D Scale;
		[JsonProperty( "rotation" ), JsonConverter( typeof( QuaternionArrayConverter ) )] public Quaternion3D Rotation;

		public DMFTransform( APPLIB1.Vector3D position, APPLIB1.Vector3D scale, Quaternion3D rotation )
		{
			Position = position;
			Scale = scale;
			Rotation = rotation;
		}

		/// <summary>
		/// Zero position, unit scale, and Quaternion3D(1, 0, 0, 0), whose first argument sits in
		/// the position QuaternionArrayConverter fills from the array's fourth element.
		/// </summary>
		public DMFTransform()
		{
			Position = Vector3D.Zero;
			Scale = Vector3D.One;
			Rotation = new Quaternion3D(1, 0, 0, 0);
		}
	}
}
namespace DMF
{
	/// <summary>
	/// Every id held elsewhere (BufferViewId, IndexBufferViewId, MaterialId, SkeletonId, BufferId,
	/// CollectionIds) is a position in one of these lists, so entries must not be removed or
	/// reordered once ids are handed out. Models is typed as DMFNode, so plain nodes, instances and
	/// attachments can sit beside models.
	/// </summary>
	public class DMFSceneFile
	{
		[JsonProperty( "metadata" )] public DMFSceneMetaData Metadata;
		[JsonProperty( "collections" )] public List<DMFCollection> Collections = new List<DMFCollection>();
		[JsonProperty( "models" )] public List<DMFNode> Models = new List<DMFNode>();
		[JsonProperty( "skeletons" )] public List<DMFSkeleton> Skeletons = new List<DMFSkeleton>();
		[JsonProperty( "bufferViews" )] public List<DMFBufferView> BufferViews = new List<DMFBufferView>();
		[JsonProperty( "buffers" )] public List<DMFBuffer> Buffers = new List<DMFBuffer>();
		[JsonProperty( "materials" )] public List<DMFMaterial> Materials = new List<DMFMaterial>();

		public DMFSceneFile( DMFSceneMetaData metadata )
		{
			Metadata = metadata;
		}
	}
}
namespace DMF
{
	/// <summary>
	/// A range given by Offset and Size within the buffer at position BufferId in scene.Buffers.
	/// </summary>
	public class DMFBufferView
	{
		[JsonProperty( "bufferId" )] public int BufferId;
		[JsonProperty( "offset" )] public int Offset;
		[JsonProperty( "size" )] public int Size;

		public DMFBufferView( int offset, int size )
		{
			Offset = offset;
			Size = size;
		}

		/// <summary>
		/// The id is the buffer's position in scene.Buffers. A buffer is added only when it is not
		/// already present, so shared buffers get one id.
		/// </summary>
		public void SetBuffer( DMFBuffer buffer, DMFSceneFile scene )
		{
			if( !scene.Buffers.Contains( buffer ) )
			{
				scene.Buffers.Add( buffer );
			}
			BufferId = scene.Buffers.IndexOf( buffer );
		}
	}
}
namespace DMF
{
	/// <summary>
	/// Nodes join it through DMFNode.AddToCollection; it keeps no references back to them.
	/// </summary>
	public class DMFCollection
	{
		[JsonProperty( "name" )] public string Name;

		public DMFCollection( string name )
		{
			Name = name;
		}
	}
}
namespace DMF
{
	/// <summary>
	/// Set by the node constructors: NODE for DMFNode, MODEL for DMFModel, INSTANCE for
	/// DMFInstance, ATTACHMENT for DMFAttachmentNode.
	/// </summary>
	public enum DMFNodeType
	{
		NODE,
		MODEL,
		INSTANCE,
		ATTACHMENT
	}
}
namespace DMF
{
	/// <summary>
	/// Tells which role a DMFVertexAttribute's data plays in the vertex.
	/// </summary>
	public enum DMFSemantic
	{
		POSITION,
		NORMAL,
		TANGENT,
		COLOR_0,
		TEXCOORD_0,
		TEXCOORD_1,
		JOINTS_0,
		WEIGHTS_0
	}
}
namespace DMF
{
	/// <summary>
	/// SINGLE_BUFFER keeps all attributes interleaved in one view; MULTI_BUFFER gives each
	/// attribute a view of its own.
	/// </summary>
	public enum DMFVertexBufferType
	{
		SINGLE_BUFFER,
		MULTI_BUFFER
	}
}
