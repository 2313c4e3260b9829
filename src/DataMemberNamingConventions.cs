/*
 * COM-visible set of choices read through IUnitTestCodeGenOptions.DataMemberNaming; the
 * declaration order fixes each value's number as COM clients see it.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	#pragma warning disable 1591

	/// <summary>
	/// Summary description for DataMemberNamingConventions.
	/// </summary>
	[ComVisible(true)]
	[Guid("E5AD4270-ACF7-4E02-B233-7F77485E69BC")]
	public enum DataMemberNamingConventions
	{
		aPrefix,
		FPrefix,
		lowerCaseFirstLetter,
		UnderbarPrefix
	}

	#pragma warning restore 1591
}
