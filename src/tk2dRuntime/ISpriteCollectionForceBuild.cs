namespace tk2dRuntime
{
	/// <summary>
	/// Interface to implement when you want ForceBuild to be called when necessary.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Return true if the spritecollection is referenced by this object.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		/// <summary>
		/// Called when ForceBuild is triggered on the sprite collection.
		/// </summary>
		void ForceBuild();
	}
}
