/*
 * Empty marker attribute for methods, allowed several times per method and not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
public sealed class JsonRpcAttribute : System.Attribute {}
