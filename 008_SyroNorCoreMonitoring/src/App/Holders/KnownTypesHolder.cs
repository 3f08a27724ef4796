/*
 * Holds a static Type array, null until assigned, with internal access only.
 */
using System;
namespace App.Holders
{
    internal sealed class KnownTypesHolder
    {
        internal static System.Type[] KnownTypes;
    }
}
