/*
 * Declares an empty MonoBehaviour component that has no members.
 */
using UnityEngine;
using LitJson;

public class APIManager : MonoBehaviour
{
}
