/*
 * Interface view of a framework's runners, forwarding enumeration, counting and indexing to the
 * inner TestRunnerList.
 */
using System.Xml.Serialization;
using System.Collections;

namespace UnitTest.Engine
{
	/// <summary>
	/// Summary description for UnitTestRunners.
	/// </summary>
	public class UnitTestRunners : IUnitTestRunners, IEnumerable
	{
		private TestRunnerList list;

		public UnitTestRunners()
		{
			list = new TestRunnerList();
		}

		public IEnumerator GetEnumerator() 
		{
			return list.GetEnumerator();
		}

		public void Add(IUnitTestRunner testRunner)
		{
			// The cast throws InvalidCastException for any IUnitTestRunner that is not a
			// UnitTestRunner.
			list.Add((UnitTestRunner) testRunner);
		}

		public void Remove(IUnitTestRunner testRunner)
		{
			list.Remove((UnitTestRunner) testRunner);
		}
		#region Implementation of IUnitTestRunners
		public int Count
		{
			get
			{
				return list.Count;
			}
		}

		public IUnitTestRunner this[int index]
		{
			get
			{
				return list[index];
			}
		}
		#endregion

		/// <summary>
		/// UnitTestFramework sets this when its runners are deserialized, swapping the whole inner
		/// list.
		/// </summary>
		internal TestRunnerList List
		{
			get 
			{
				return list;
			}
			set 
			{
				list = value;
			}
		}
	}
}
