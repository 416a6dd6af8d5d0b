// Stands in for the Unity engine: the attributes that scripts carry.
using System;

namespace UnityEngine
{
	// A private field that is serialized (filled by the scene list and the placeholder rules).
	public sealed class SerializeField : Attribute
	{
	}

	// Adding the component adds these first.
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type	type;

		public RequireComponent( Type requiredComponent )
		{
			type	= requiredComponent;
		}
	}

	public enum Space
	{
		World,
		Self,
	}
}
