using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

/// <summary>
/// ログイン
/// </summary>
public class LoginButtonView : MonoBehaviour {
}
