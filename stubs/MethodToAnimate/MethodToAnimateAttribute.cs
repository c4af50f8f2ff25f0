// Replacement for the attribute that marks a property as one a tween may animate; no behaviour.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
public sealed class MethodToAnimateAttribute : Attribute { }
