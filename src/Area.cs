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
				if(value)
				{
					List.Clear();
				}
			}
		}

		public override GeometryType GeometryType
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
					// The area starts at the first segment's start point.
					return ((ISegment)List[0]).PointStart;
				}
				// An empty area returns a fresh default point instead of null; the setters ignore
				// writes when empty.
				return new Point3D();
			}
			set
			{
				if(!IsEmpty)
				{
					((ISegment)List[0]).PointStart = value;
				}
			}
		}

		public override Point3D PointEnd
		{
			get
			{
				if(!IsEmpty)
				{
					return ((ISegment)List[List.Count - 1]).PointEnd;
				}
				return new Point3D();
			}
			set
			{
				if(!IsEmpty)
				{
					((ISegment)List[List.Count - 1]).PointEnd = value;
				}
			}
		}

		public Area()
		{
		}

		public Area(Area other)
		{
			List.Clear();
			// Each segment is cloned, so the new area shares no segment objects with the source,
			// and added, so its BoundRect grows as the source's did.
			foreach(ISegment otherSegment in other.List)
			{
				Add((ISegment)otherSegment.Clone());
			}
		}

		public override object Clone()
		{
			return new Area(this);
		}
	}
}
