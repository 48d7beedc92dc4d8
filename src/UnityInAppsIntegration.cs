/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityInAppsIntegration : MonoBehaviour {

}
