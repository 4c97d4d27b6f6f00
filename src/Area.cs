namespace ZENLARIX.Geometry
{
	/// <summary>
	/// Описывает область, ограниченную последовательно соединёнными сегментами;
	/// для представления просто последовательности сегментов использовать класс SegmentCollection
	/// </summary>
	public class Area : SegmentCollection
	{
		public override bool IsEmpty
		{
			get
			{
				// Empty means the list has no entries, unlike Clothoid where emptiness is a null
				// start point.
				return List.Count == 0;
			}
			set
			{
				List.Clear();
			}
		}

		public override Geometry.GeometryType GeometryType
		{
			get
			{
				return ZENLARIX.Geometry.GeometryType.Area;
			}
		}
		
		public override Point3D PointStart
		{
			get
			{
				if(!IsEmpty)
				{
					// The first list item is cast to Point3D, so the list must hold points at both
					// ends for these accessors to work.
					return (Point3D)List[0];
				}
				// An empty area returns a fresh default point instead of null; the setters ignore
				// writes when empty.
				return new Point3D();
			}
			set
			{
				if(!IsEmpty)
				{
					List[0] = value;
				}
			}
		}

		public override Point3D PointEnd
		{
			get
			{
				if(!IsEmpty)
				{
					return (Point3D)List[List.Count - 1];
				}
				return new Point3D();
			}
			set
			{
				if(!IsEmpty)
				{
					List[List.Count - 1] = value;
				}
			}
		}

		public Area()
		{
		}

		public Area(Area other)
		{
			List.Clear();
			// Each segment is cloned, so the new area shares no segment objects with the source.
			foreach(ISegment otherSegment in other.List)
			{
				List.Add((ISegment)otherSegment.Clone());
			}
		}
	}
}
