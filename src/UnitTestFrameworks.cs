/*
 * Interface view of the loaded frameworks that UnitTestManager caches; it forwards to an inner
 * FrameworkList that the XML serializer fills.
 */
using System.Xml.Serialization;
using System.Collections;

namespace UnitTest.Engine
{
	public class UnitTestFrameworks : IUnitTestFrameworks
	{
		private FrameworkList list;

		public UnitTestFrameworks()
		{
			list = new FrameworkList();
		}
		#region Implementation of IEnumerable
		public IEnumerator GetEnumerator() 
		{
			return list.GetEnumerator();
		}
		#endregion
		#region Implementation of IUnitTestFrameworks
		public void Add(IUnitTestFramework framework)
		{
			// Only UnitTestFramework instances can be added; other implementations make the cast
			// throw.
			list.Add((UnitTestFramework) framework);
		}

		public void Remove(IUnitTestFramework framework)
		{
			list.Remove((UnitTestFramework) framework);
		}

		public int Count
		{
			get
			{
				return list.Count;
			}
		}

		public IUnitTestFramework this[int index]
		{
			get
			{
				return list[index];
			}
		}
		#endregion

		/// <summary>
		/// ReadFrameworkDataFile replaces this list, and WriteFrameworkDataFile serializes it.
		/// </summary>
		internal FrameworkList List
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
