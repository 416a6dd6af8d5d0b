// Stands in for the Unity engine: the placeholder rules of DESIGN.md, which stand for the scene and
// prefab content that is not here. A serialized field of a component made by a scene or a
// placeholder is filled as Unity would have deserialized it: an object field gets a child named
// after the field (or the ancestor that already carries that component), an asset a blank asset,
// an array or list stays empty and a string "". A Transform field always gets a child of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		static int	spots;

		// Object fields that the scene list keeps null (field=null): the rules leave them so.
		internal static readonly HashSet<KeyValuePair<object, string>>	keptNull	= new HashSet<KeyValuePair<object, string>>();

		internal static void reset()
		{
			spots	= 0;
			keptNull.Clear();
		}

		internal static bool canMake( Type t )
		{
			return typeof( Component ).IsAssignableFrom( t ) && !t.IsAbstract && !t.ContainsGenericParameters
				&& t != typeof( Transform ) && t != typeof( Component ) && t != typeof( Behaviour ) && t != typeof( MonoBehaviour );
		}

		// Each placeholder object gets a spot of its own (half a step off the grid, so that the
		// offsets between spots never land on one), so that no two colliders overlap.
		internal static void place( GameObject go )
		{
			int	k	= spots++;
			go.transform.position	= new Vector3( 4 + 8 * ( k % 64 ), 4 + 8 * ( k / 64 ), 0 );
		}

		internal static Transform makeChild( Transform parent, string name )
		{
			GameObject	go	= new GameObject( name );
			go.placeholder	= true;
			go.transform.SetParent( parent, false );
			place( go );
			return go.transform;
		}

		internal static bool isSerialized( FieldInfo f )
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
				&& ( f.IsPublic || f.IsDefined( typeof( SerializeField ), true ) );
		}

		internal static void fill( Component c )
		{
			// A sprite renderer of the scene's content shows its (blank) art.
			SpriteRenderer	sr	= c as SpriteRenderer;
			if ( sr != null && sr.sprite == null ) {
				sr.sprite	= ( Sprite )make( typeof( Sprite ), c.gameObject.name, c.gameObject, 0 );
			}
			SceneList.applyRules( c, true );
			fillObject( c, c.GetType(), c.gameObject, 0 );
			SceneList.applyRules( c, false );
		}

		static void fillObject( object target, Type type, GameObject owner, int depth )
		{
			for ( Type t = type; t != null && t.Assembly != typeof( Object ).Assembly && t != typeof( object ); t = t.BaseType ) {
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if ( !isSerialized( f ) ) {
						continue;
					}
					object	v	= f.GetValue( target );
					if ( ( v is Object ? ( bool )( Object )v : v != null ) || keptNull.Contains( new KeyValuePair<object, string>( target, f.Name ) ) ) {
						continue;
					}
					object	made	= make( f.FieldType, f.Name, owner, depth );
					if ( made != null ) {
						f.SetValue( target, made );
					}
				}
			}
		}

		internal static object make( Type ft, string name, GameObject owner, int depth )
		{
			if ( ft == typeof( string ) ) {
				return "";
			}
			if ( ft.IsArray ) {
				return Array.CreateInstance( ft.GetElementType(), 0 );
			}
			if ( ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof( List<> ) ) {
				return Activator.CreateInstance( ft );
			}
			if ( ft == typeof( GameObject ) ) {
				return child( owner, name ).gameObject;
			}
			if ( ft == typeof( Transform ) ) {
				return child( owner, name );
			}
			if ( typeof( Component ).IsAssignableFrom( ft ) ) {
				// A child of that name (one the scene list lists) that carries the component is it.
				foreach ( Transform c in owner.transform.children ) {
					Component	own	= c.gameObject.name == name && !c.destroyed ? c.gameObject.components.Find( x => ft.IsInstanceOfType( x ) && !x.destroyed ) : null;
					if ( own != null ) {
						return own;
					}
				}
				for ( Transform at = owner.transform; at != null; at = at.parent ) {
					foreach ( Component c in at.gameObject.components ) {
						if ( ft.IsInstanceOfType( c ) && !c.destroyed ) {
							return c;
						}
					}
				}
				return canMake( ft ) ? child( owner, name ).gameObject.GetComponent( ft ) : null;
			}
			if ( typeof( Object ).IsAssignableFrom( ft ) ) {
				if ( ft.IsAbstract ) {
					return null;
				}
				Object	asset	= ( Object )Activator.CreateInstance( ft, true );
				asset.name			= name;
				asset.placeholder	= true;
				return asset;
			}
			if ( ft.IsClass && ft.IsSerializable && !typeof( Delegate ).IsAssignableFrom( ft ) && depth < 7
				&& !ft.Assembly.GetName().Name.StartsWith( "System" ) && ft.GetConstructor( Type.EmptyTypes ) != null ) {
				object	o	= Activator.CreateInstance( ft );
				fillObject( o, ft, owner, depth + 1 );
				return o;
			}
			return null;
		}

		// An element of an array or list field: a child of its own, never an ancestor.
		internal static object makeElement( Type et, string name, GameObject owner )
		{
			return canMake( et ) ? child( owner, name ).gameObject.GetComponent( et ) : make( et, name, owner, 0 );
		}

		static Transform child( GameObject owner, string name )
		{
			foreach ( Transform c in owner.transform.children ) {
				if ( c.gameObject.name == name && !c.destroyed ) {
					return c;
				}
			}
			return makeChild( owner.transform, name );
		}
	}
}
