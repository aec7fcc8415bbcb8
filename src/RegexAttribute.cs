/*
 * Unity property attribute that carries a pattern and a help message for whatever code reads it.
 */
using UnityEngine;

public class RegexAttribute : PropertyAttribute
{
	public readonly string Pattern;
	public readonly string HelpMessage;

	public RegexAttribute(string pattern, string helpMessage)
	{
		this.Pattern = pattern;
		this.HelpMessage = helpMessage;
	}
}
