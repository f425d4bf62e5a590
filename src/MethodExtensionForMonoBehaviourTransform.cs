using UnityEngine;

public static class MethodExtensionForMonoBehaviourTransform
{
	/// <summary>
	/// Gets or add a component. Usage example:
	/// BoxCollider boxCollider = transform.GetOrAddComponent<BoxCollider>();
	/// </summary>
	/// <returns>The or add component.</returns>
	public static T GetOrAddComponent<T> (this Component child) where T : Component
	{
		T result = child.GetComponent<T> ();
		// The new component goes on the same GameObject, so later calls return it.
		if (result == null) {
			result = child.gameObject.AddComponent<T> ();
		}
		return result;
	}
}
