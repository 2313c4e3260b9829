/*
 * Serializable list of runners; UnitTestRunners wraps it, and UnitTestFramework exposes it as its
 * TestRunners element.
 */
using System.Xml.Serialization;
using System.Collections;

namespace UnitTest.Engine
{
	public class TestRunnerList
	{
		private ArrayList list;

		public TestRunnerList()
		{
			list = new ArrayList();
		}
		
		internal IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}

		public void Add(UnitTestRunner testRunner)
		{
			list.Add(testRunner);
		}

		public void Remove(UnitTestRunner testRunner)
		{
			list.Remove(testRunner);
		}

		public int Count
		{
			get
			{
				return list.Count;
			}
		}

		public UnitTestRunner this[int index]
		{
			get
			{
				return (UnitTestRunner) list[index];
			}
		}

		/// <summary>
		/// Each runner is written as a repeated UnitTestRunner element. The getter returns a fresh
		/// array, so adding to that array does not change the list, while the setter replaces the
		/// whole contents.
		/// </summary>
		[System.Xml.Serialization.XmlElement(SL.SUnitTestRunner, typeof(UnitTestRunner))]
		public UnitTestRunner[] TestRunners
		{
			get
			{
				return (UnitTestRunner[]) list.ToArray(typeof(UnitTestRunner));
			}
			set
			{
				list.Clear();
				list.AddRange(value);
			}
		}
	}
}
