/*
 * Method marker attribute. It can be applied several times, and overrides do not inherit it.
 */
using System;

namespace Altevel
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class JsonRpcAttribute : Attribute
    {

    }
}
