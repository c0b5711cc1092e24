/*
 * Empty singleton with no members beyond what its Singleton base provides.
 */
using UnityEngine;

public class IAPManager : Singleton<IAPManager> {


}
