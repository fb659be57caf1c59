using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.UI;

/// <summary>
/// ログイン
/// </summary>
public class LoginButtonView : MonoBehaviour {
}
