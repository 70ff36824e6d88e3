// Stand-in for UnityScript's runtime (UnityScript.Lang.dll), which no registry serves: the calls
// that the scripts decompiled from UnityScript make. Dynamic calls and property writes hand on to
// Boo's RuntimeServices.
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			internal abstract void Propagate();
		}

		// Writes a changed copy of a value type back to the member it was read from.
		public class MemberValueTypeChange : ValueTypeChange
		{
			object target;
			string member;
			object value;

			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}

			internal override void Propagate()
			{
				RuntimeServices.SetProperty(target, member, value);
			}
		}

		public static object Invoke(object target, string name, object[] args, System.Type scriptBaseType)
		{
			return RuntimeServices.Invoke(target, name, args);
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			return RuntimeServices.GetEnumerable(obj).GetEnumerator();
		}

		// Writes back an element changed during enumeration; only value types need it, and the
		// scripts enumerate components.
		public static void Update(IEnumerator e, object newValue)
		{
		}

		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes) change.Propagate();
		}
	}

	public class Array
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}
	}
}
