// Stand-in for NGUI's UIAtlas: the sprite atlas a UISprite refers to; only its identity is used.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
