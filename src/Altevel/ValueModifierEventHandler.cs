/// <summary>
/// Lets a listener change a value before it is applied: it gets the original value and may
/// rewrite the modified one.
/// </summary>
public delegate void ValueModifierEventHandler(object sender, float originalValue, ref float modifiedValue);
