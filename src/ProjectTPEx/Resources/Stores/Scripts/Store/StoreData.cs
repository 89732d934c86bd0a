/*
 * Declares StoreData, a class with no members.
 */
using UnityEngine;

public class StoreData
{
}
