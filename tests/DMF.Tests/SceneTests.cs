/*
 * Checks how scene objects are linked and looked up. The Set… and AddToCollection calls add an
 * object to the scene's list only when that same object is not already there, and they store its
 * list index as the id. Bones are appended and found by the first matching name, attribute sizes
 * are derived only when none is given, and component type names parse without regard to case.
 */
using System;
using DMF;
using Xunit;

public class SceneTests
{
	[Fact]
	public void SetMethodsAddEachObjectOnceAndStoreItsPosition()
	{
		DMFSceneFile scene = new DMFSceneFile( new DMFSceneMetaData( "test", 1 ) );
		// The index view covers bytes 0–6 and the vertex view covers bytes 6–42.
		DMFBufferView indexView = new DMFBufferView( 0, 6 );
		DMFBufferView vertexView = new DMFBufferView( 6, 36 );
		DMFPrimitive primitive = new DMFPrimitive( 3, 0, 2, 3, 0, 2, 2, DMFVertexBufferType.MULTI_BUFFER );
		DMFVertexAttribute position = new DMFVertexAttribute( DMFSemantic.POSITION, 3, DMFComponentType.FLOAT );
		DMFVertexAttribute normal = new DMFVertexAttribute( DMFSemantic.NORMAL, 3, DMFComponentType.FLOAT );

		primitive.SetIndexBufferView( indexView, scene );
		position.SetBufferView( vertexView, scene );
		// Passing the already-added index view again shows that no duplicate is appended and its
		// existing index 0 is reused.
		normal.SetBufferView( indexView, scene );
		Assert.Equal( new[] { indexView, vertexView }, scene.BufferViews );
		Assert.Equal( 0, primitive.IndexBufferViewId );
		Assert.Equal( 1, position.BufferViewId );
		Assert.Equal( 0, normal.BufferViewId );

		DMFMaterial material = new DMFMaterial( "red", "default" );
		// A separate material built with the same arguments sits at index 0 and does not count as
		// present, so the first SetMaterial appends at 1 and the second adds nothing.
		scene.Materials.Add( new DMFMaterial( "red", "default" ) );
		Assert.Null( primitive.MaterialId );
		primitive.SetMaterial( material, scene );
		primitive.SetMaterial( material, scene );
		Assert.Equal( 2, scene.Materials.Count );
		Assert.Equal( 1, primitive.MaterialId );

		DMFModel model = new DMFModel( "model", new DMFMesh() );
		DMFSkeleton skeleton = new DMFSkeleton();
		model.SetSkeleton( skeleton, scene );
		model.SetSkeleton( skeleton, scene );
		Assert.Single( scene.Skeletons );
		Assert.Equal( 0, model.SkeletonId );

		DMFCollection props = new DMFCollection( "props" );
		// Putting lights first places props at index 1, and because props is already in the list
		// the count stays 2.
		scene.Collections.Add( new DMFCollection( "lights" ) );
		scene.Collections.Add( props );
		model.AddToCollection( props, scene );
		Assert.Equal( new[] { 1 }, model.CollectionIds );
		Assert.Equal( 2, scene.Collections.Count );
	}

	[Fact]
	public void SkeletonAppendsBonesAndFindsTheFirstWithAName()
	{
		DMFSkeleton skeleton = new DMFSkeleton();
		DMFBone root = skeleton.NewBone( "root", new DMFTransform(), -1 );
		DMFBone arm = skeleton.NewBone( "arm", new DMFTransform(), 0 );
		// A second bone named arm at index 2 shows that lookups return the first match.
		skeleton.NewBone( "arm", new DMFTransform(), 0 );

		Assert.Equal( 3, skeleton.Bones.Count );
		Assert.Same( root, skeleton.Bones[0] );
		Assert.Equal( 0, arm.ParentId );
		Assert.Same( arm, skeleton.FindBone( "arm" ) );
		Assert.Equal( 1, skeleton.FindBoneId( "arm" ) );
		Assert.Null( skeleton.FindBone( "leg" ) );
		Assert.Null( skeleton.FindBoneId( "leg" ) );
	}

	[Fact]
	public void VertexAttributeComputesSizeOnlyWhenNoneIsGiven()
	{
		DMFVertexAttribute computed = new DMFVertexAttribute( DMFSemantic.POSITION, 3, DMFComponentType.FLOAT );
		Assert.Equal( 12, computed.Size );
		Assert.Null( computed.Stride );
		Assert.Null( computed.Offset );

		// Size 16 is kept as given rather than derived from the count and type.
		DMFVertexAttribute sized = new DMFVertexAttribute( DMFSemantic.COLOR_0, 4, DMFComponentType.UNSIGNED_BYTE_NORMALIZED, 16 );
		Assert.Equal( 16, sized.Size );
		Assert.Null( sized.Stride );
		Assert.Null( sized.Offset );

		DMFVertexAttribute strided = new DMFVertexAttribute( DMFSemantic.NORMAL, 3, DMFComponentType.HALF_FLOAT, 8, 20 );
		Assert.Equal( 8, strided.Size );
		Assert.Equal( 20, strided.Stride );
		Assert.Null( strided.Offset );

		DMFVertexAttribute placed = new DMFVertexAttribute( DMFSemantic.TEXCOORD_0, 2, DMFComponentType.FLOAT, 8, 20, 12 );
		Assert.Equal( 8, placed.Size );
		Assert.Equal( 20, placed.Stride );
		Assert.Equal( 12, placed.Offset );
	}

	[Fact]
	public void ComponentTypeFromStringMatchesAnyCaseAndRefusesUnknownNames()
	{
		Assert.Same( DMFComponentType.FLOAT, DMFComponentType.FromString( "FLOAT" ) );
		Assert.Same( DMFComponentType.UNSIGNED_SHORT_NORMALIZED, DMFComponentType.FromString( "unsigned_Short_normalized" ) );
		Assert.Throws<ArgumentOutOfRangeException>( () => DMFComponentType.FromString( "DOUBLE" ) );
		// Case is ignored but underscores are not, so the camel-case spelling is refused.
		Assert.Throws<ArgumentOutOfRangeException>( () => DMFComponentType.FromString( "UnsignedShortNormalized" ) );
	}
}
