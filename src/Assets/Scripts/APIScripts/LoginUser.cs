/*
 * Holds a user id on a list item so taps on it can report which user was picked.
 */
using UnityEngine;

public class LoginUser : MonoBehaviour {

	public int UserId{ get; set; }
}
