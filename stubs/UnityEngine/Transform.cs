// Stands in for the Unity engine: position, rotation and scale in a parent-child tree. Find of a
// missing name on placeholder content gives a blank child of that name (DESIGN.md), whose sprite,
// when the code asks for its renderer, is a blank one of that name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform>	children	= new List<Transform>();
		Transform	m_parent;

		public Vector3		localPosition	{ get; set; }
		public Quaternion	localRotation	{ get; set; }
		public Vector3		localScale		{ get; set; }

		internal Transform()
		{
			localRotation	= Quaternion.identity;
			localScale		= Vector3.one;
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent( value, true ); }
		}

		public void SetParent( Transform parent, bool worldPositionStays )
		{
			if ( parent == m_parent ) {
				return;
			}
			Vector3		pos		= position;
			Quaternion	rot		= rotation;
			bool		was		= gameObject.activeInHierarchy;
			if ( m_parent != null ) {
				m_parent.children.Remove( this );
			} else {
				Engine.removeRoot( gameObject );
			}
			m_parent	= parent;
			if ( parent != null ) {
				parent.children.Add( this );
			} else {
				Engine.addRoot( gameObject );
			}
			if ( worldPositionStays ) {
				position	= pos;
				rotation	= rot;
			}
			Engine.activeChanged( gameObject, was );
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, where
		/// Unity throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild( int index )
		{
			return children[ index ];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>( children ).GetEnumerator();
		}

		// A direct child by name, or a path of names ("a/b").
		public Transform Find( string name )
		{
			Transform	at	= this;
			foreach ( string part in name.Split( '/' ) ) {
				Transform	next	= null;
				foreach ( Transform child in at.children ) {
					if ( child.gameObject.name == part && !child.destroyed ) {
						next	= child;
						break;
					}
				}
				if ( next == null ) {
					if ( !at.gameObject.placeholder ) {
						return null;
					}
					next	= Placeholders.makeChild( at, part );
					next.gameObject.namedArt	= true;
				}
				at	= next;
			}
			return at;
		}

		public Transform FindChild( string name )
		{
			return Find( name );
		}

		internal Matrix4x4 localToWorldMatrix
		{
			get {
				Matrix4x4	local	= Matrix4x4.TRS( localPosition, localRotation, localScale );
				return m_parent == null ? local : m_parent.localToWorldMatrix * local;
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.localToWorldMatrix.MultiplyPoint( localPosition ); }
			set { localPosition = m_parent == null ? value : m_parent.localToWorldMatrix.inverse.MultiplyPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse( m_parent.rotation ) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale( m_parent.lossyScale, localScale ); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler( value ); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Rotate( Vector3 eulerAngles )
		{
			Rotate( eulerAngles, Space.Self );
		}

		public void Rotate( Vector3 eulerAngles, Space relativeTo )
		{
			Quaternion	q	= Quaternion.Euler( eulerAngles );
			if ( relativeTo == Space.Self ) {
				localRotation	= localRotation * q;
			} else {
				rotation	= q * rotation;
			}
		}

		public void Rotate( float x, float y, float z )
		{
			Rotate( new Vector3( x, y, z ), Space.Self );
		}

		public void RotateAround( Vector3 point, Vector3 axis, float angle )
		{
			Quaternion	q	= Quaternion.AngleAxis( angle, axis );
			position	= point + q * ( position - point );
			rotation	= q * rotation;
		}

		public void Translate( Vector3 translation, Space relativeTo )
		{
			position	+= relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void LookAt( Transform target )
		{
			Vector3	dir	= target.position - position;
			if ( dir.sqrMagnitude > 0 ) {
				rotation	= Quaternion.lookRotation( dir );
			}
		}
	}
}
