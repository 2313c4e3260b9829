/*
 * COM contract for generating tests from a parsed unit and a set of test properties.
 */
using System;
using System.Runtime.InteropServices;

namespace UnitTest.Engine
{
	[ComVisible(true)]
	[Guid("84ECBF65-217B-45CE-AA58-5B4CF30C9497")]
	public interface IUnitTestGenerator
	{
		void Generate(IUnitTestUnit unitUnderTest, IUnitTestProperties testProperties);
	}
}
