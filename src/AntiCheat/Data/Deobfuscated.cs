/*
 * Declares a value type bundling an entry array, four integer counters and a stored state, plus a
 * serializable scope class built on its base type. Each type holds one shared static reference
 * with a null check and a getter.
 */
using System;
using vluv;

namespace AntiCheat.Data
{
	/// <summary>
	/// Assigning this struct copies its fields, so counter changes on a copy leave the original
	/// alone, while both copies share one Entries array.
	/// </summary>
	internal struct EntryBlock
	{
		internal U2s.L2H[] Entries;

		internal int Position;

		internal int Count;

		internal int Offset;

		internal int Capacity;

		private kV6.PVA state;

		internal static object Marker;

		internal kV6.PVA State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}

		internal static bool IsMarkerMissing()
		{
			object marker = EntryBlock.Marker;
			return marker == null;
		}

		internal static object GetMarker()
		{
			return EntryBlock.Marker;
		}
	}
}
namespace AntiCheat.Scopes
{
	[Serializable]
	internal sealed class IsolationScope : spP.Gpx
	{
		internal static IsolationScope Instance;

		public IsolationScope(tpI.lpb isoLevel, GVk.vVt superior)
			: base(isoLevel, superior)
		{
			n4.cJ(n4.Uv);
		}

		internal static bool IsInstanceMissing()
		{
			IsolationScope instance = IsolationScope.Instance;
			return instance == null;
		}

		internal static IsolationScope GetInstance()
		{
			return IsolationScope.Instance;
		}
	}
}
