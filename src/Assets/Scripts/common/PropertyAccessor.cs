/*
 * Gives single-axis read and write access to an object's world position, local position, local
 * Euler rotation and Rigidbody velocity. Transform and Rigidbody are looked up lazily and cached.
 * Because Vector3 is a struct, each setter reads the whole vector into a scratch field, changes
 * one axis and writes the vector back. In the editor it also draws a gizmo icon at the object.
 */
using UnityEngine;

//
//	PropertyAccessor
//	Designed for quick access to commonly used component properties and fields
//	without coding CPU and Memory expensive Update functions
//

public class PropertyAccessor : MonoBehaviour
{
	/// <summary>
	/// Scratch copies reused by the accessors; they hold only the last value read and carry no
	/// state between calls.
	/// </summary>
	private Transform 	_Transform;
	private Vector3 	MyPosition;
	private Vector3 	MyLocalPosition;	
	private Vector3 	MyLocalRotation;
	
	public Transform MyTransform{
		get{
			// Cached on first access so later calls skip the component lookup.
			if(_Transform == null){
				_Transform = transform;
			}	
			return _Transform;
		}
	}
	
	public float XPosition{
		get{
			MyPosition = MyTransform.position;
			return MyPosition.x;
		}
		set{
			MyPosition = MyTransform.position;
			MyPosition.x = value;
			MyTransform.position = MyPosition;
		}
	}
	
	public float YPosition{
		get{
			MyPosition = MyTransform.position;
			return MyPosition.y;
		}
		set{
			MyPosition = MyTransform.position;
			MyPosition.y = value;
			MyTransform.position = MyPosition;
		}
	}
	
	public float ZPosition{
		get{
			MyPosition = MyTransform.position;
			return MyPosition.z;
		}
		set{
			MyPosition = MyTransform.position;
			MyPosition.z = value;
			MyTransform.position = MyPosition;
		}
	}
	
	public float XLocalPosition{
		get{
			MyLocalPosition = MyTransform.localPosition;
			return MyLocalPosition.x;
		}
		set{
			MyLocalPosition = MyTransform.localPosition;
			MyLocalPosition.x = value;
			MyTransform.localPosition = MyLocalPosition;
		}
	}
	
	public float YLocalPosition{
		get{
			MyLocalPosition = MyTransform.localPosition;
			return MyLocalPosition.y;
		}
		set{
			MyLocalPosition = MyTransform.localPosition;
			MyLocalPosition.y = value;
			MyTransform.localPosition = MyLocalPosition;
		}
	}
	
	public float ZLocalPosition{
		get{
			MyLocalPosition = MyTransform.localPosition;
			return MyLocalPosition.z;
		}
		set{
			MyLocalPosition = MyTransform.localPosition;
			MyLocalPosition.z = value;
			MyTransform.localPosition = MyLocalPosition;
		}
	}
	
	public float XLocalRotation{
		get{
			MyLocalRotation = MyTransform.localEulerAngles;
			return MyLocalRotation.x;
		}
		set{
			MyLocalRotation = MyTransform.localEulerAngles;
			// Wraps the angle into [0, 360): -30 becomes 330 and 370 becomes 10. Reading it back
			// may still differ from the written value, since Unity rebuilds localEulerAngles from
			// the stored rotation.
			value = Mathf.Repeat(value,360.0f);
			MyLocalRotation.x = value;
			MyTransform.localEulerAngles = MyLocalRotation;
		}
	}
	
	public float YLocalRotation{
		get{
			MyLocalRotation = MyTransform.localEulerAngles;
			return MyLocalRotation.y;
		}
		set{
			MyLocalRotation = MyTransform.localEulerAngles;
			value = Mathf.Repeat(value,360.0f);
			MyLocalRotation.y = value;
			MyTransform.localEulerAngles = MyLocalRotation;
		}
	}
	
	public float ZLocalRotation{
		get{
			MyLocalRotation = MyTransform.localEulerAngles;
			return MyLocalRotation.z;
		}
		set{
			MyLocalRotation = MyTransform.localEulerAngles;
			value = Mathf.Repeat(value,360.0f);
			MyLocalRotation.z = value;
			MyTransform.localEulerAngles = MyLocalRotation;
		}
	}
	
	private Rigidbody _rigidbody;
	private Vector3 _velocity;
	public Rigidbody MyRigidbody{
		get{
			// If the object has no Rigidbody, the field stays null and GetComponent runs again on
			// every access.
			if(_rigidbody == null){
				_rigidbody = GetComponent<Rigidbody>();
			}	
			return _rigidbody;
		}
	}
	
	public float XVelocity{
		get{
			// Without a Rigidbody the getters report 0 and the setters change nothing.
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				return _velocity.x;
			}
			else return 0.0f;
		}
		set{
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				_velocity.x = value;
				MyRigidbody.velocity = _velocity;
			}
		}
	}
	
	public float YVelocity{
		get{
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				return _velocity.y;
			}
			else return 0.0f;
		}
		set{
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				_velocity.y = value;
				MyRigidbody.velocity = _velocity;
			}
		}
	}
	
	public float ZVelocity{
		get{
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				return _velocity.z;
			}
			else return 0.0f;
		}
		set{
			if(MyRigidbody != null){
				_velocity = MyRigidbody.velocity;
				_velocity.z = value;
				MyRigidbody.velocity = _velocity;
			}
		}
	}
	
	//Draw a custom icon at the objects position
	void OnDrawGizmos(){
		// Unity resolves icon names from the project's Gizmos folder; true lets the icon scale
		// with camera distance.
		Gizmos.DrawIcon(MyTransform.position,"Accessor.png",true);
	}
	
	//Different icon when myself is selected
	void OnDrawGizmosSelected(){
		Gizmos.DrawIcon(MyTransform.position,"AccessorSelect.png",true);
	}
}
