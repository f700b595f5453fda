/*
 * Declares localization contracts: a parameter value lookup, a translation request record and
 * typed bundle loading, plus option enums.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

#region Interfaces
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue( string Param );
	}

	public struct TranslationRequest
	{
		public string Term, Text, LanguageCode;
		public string[] TargetLanguagesCode;
		public string[] Results;
	}

	public interface IResourceManager_Bundles
	{
		T LoadFromBundle<T> ( string path ) where T : UnityEngine.Object;
	}


	#endregion

	#region Enums
	public enum eLanguageDataFlags
	{
		/// <summary>
		/// Values are distinct powers of two, so they can be OR-combined; for example,
		/// DISABLED|KEEP_LOADED is 3.
		/// </summary>
		DISABLED		= 1,
		KEEP_LOADED		= 2,
		NOT_LOADED		= 4,
	}

	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Material,

		/// <summary>
		/// Seven equals the implicit next value after Material (6).
		/// </summary>
		Object = 7,
	}

	public enum TranslationFlag : byte
	{
		AutoTranslated_Normal = 0x01,
		AutoTranslated_Touch  = 0x02,
		/// <summary>
		/// 0xFF sets every bit, so it includes both single flags.
		/// </summary>
		AutoTranslated_All = 0xFF,
	}

	public enum eSpreadsheetUpdateMode
	{
		None,
		Replace,
		Merge,
		AddNewTerms
	}

	public enum eTransTag_Input
	{
		Any,
		PC,
		Touch,
	}

	public enum eTransTag_Plural
	{
		Any,
		Zero,
		One,
		Many,
	}

	#endregion


}
