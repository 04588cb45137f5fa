/*
 * Holds a key string paired with a value string.
 */
using System.Security.Cryptography;
using System.Numerics;

namespace hu.lornetec.libraries.license
{
		public struct DotKeyLang
		{
				/// <summary>
				/// Both fields are null in a default instance.
				/// </summary>
				public string key, value;
		}
}
