/*
 * Event argument type carrying a single integer field named INIT.
 */
using System;
using UnityEngine;

public class Status : System.EventArgs
{
    public int INIT;
}
