using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Définition d'une collection de points 3D.
    /// </summary>
    [Serializable]
    public class Point3DCollection : CollectionBase, ICloneable
    {
        #region Member
        /// <summary>
        /// Grows in Add and resets in Clear. Removing points, the indexer setter and InnerList
        /// edits leave it unchanged.
        /// </summary>
        RectangleD m_BoundRect;
        #endregion

        #region Indexer

        /// <summary>
        /// Renvoie le point selon son indice.
        /// </summary>
        public Point3D this[int nId]
        {
            get { return (Point3D)List[nId]; }
            set { List[nId] = value; }
        }

        #endregion

        #region Accessors
        public RectangleD BoundRect
        {
            get { return m_BoundRect; }
        }

        /// <summary>
        /// Exposed so TerrainModel can sort in place. Edits made through it skip CollectionBase
        /// hooks and the bounding box.
        /// </summary>
        public ArrayList InnerList
        {
            get { return base.InnerList; }
        }
        #endregion

        #region ctors

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public Point3DCollection()
        {
            // Inverted start (Left = MaxValue, Right = MinValue), so the first added point defines
            // the box.
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;          
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Collection à copier.</param>
        public Point3DCollection(Point3DCollection other)
            : this()
        {
            // this() sets up the inverted box first, and then each Add grows it. Each point is
            // cloned as its own type, so Vertex entries keep their Id.
            foreach (Point3D point in other)
                Add( (Point3D)point.Clone() );
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clone la collection.
        /// </summary>
        /// <returns>Collection clône.</returns>
        public virtual object Clone()
        {
            Point3DCollection copy = new Point3DCollection(this);
            return copy;
        }

        /// <summary>
        /// Ajoute un point à la collection.
        /// </summary>
        /// <param name="point">Point à ajouter.</param>
        public virtual void Add(Point3D point)
        {
            this.List.Add(point);

            // On rajoute le rectangle à notre rectangle englobant.
            m_BoundRect  += new RectangleD(point.X, point.X, point.Y, point.Y);
        }

        /// <summary>
        /// Rajoute une collection à la collection courante.
        /// </summary>
        /// <param name="pointCollection">Collection à rajouter.</param>
        public void Add(Point3DCollection pointCollection)
        {
            // Points are added by reference, not cloned. The other collection's whole box is
            // merged in at once.
            foreach( Point3D point in pointCollection)
                this.List.Add(point);

            // On rajoute le rectangle à notre rectangle englobant.
            m_BoundRect  += pointCollection.BoundRect;
        }

        /// <summary>
        /// vide la collection.
        /// </summary>
        public void Clear()
        {
            // This hides CollectionBase.Clear. A call made through a CollectionBase reference
            // empties the list but leaves the box as it was.
            base.Clear();
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue; 
        }
        /// <summary>
        /// Renvoie le point le plus proche d'un point donné dans la collection courante.
        /// </summary>
        /// <param name="point">Point à prendre en compte pour calculer la proximité.</param>
        /// <returns>Point le plus proche de la collection courante.</returns>
        public Point3D ClosestPoint(Point3D point)
        {
            // On an empty list the result is a new empty Point3D, not null. Otherwise it is the
            // stored instance itself.
            Point3D closestPoint = new Point3D();
            double datCompare = double.MaxValue;

            foreach (Point3D cur in this.List)
            {
                // Distance is measured in 2D. The strict < keeps the first of several equally
                // close points.
                double dat = cur.ClosestDistance(point, true);

                if (dat < datCompare)
                {
                    datCompare = dat;
                    closestPoint = cur;
                }
            }

            return closestPoint;
        }

        /// <summary>
        /// Recherche un Vertex grâce à son id.
        /// </summary>
        /// <param name="id">Identifiant du sommet recherché.</param>
        /// <returns>Sommet s'il existe, null sinon.</returns>
        public Vertex GetVertex(int id)
        {
            // Entries that are not Vertex are skipped, and the first matching Id wins.
            foreach ( Point3D point in List)
            {
                Vertex vertex = point as Vertex;

                if ( null != vertex && id == vertex.Id )
                    return vertex;

            }

            return null;
        }

        /// <summary>
        /// Renvoie l'indice de la collection courante suivant le numéro en parametre.
        /// </summary>
        /// <param name="id">Numéro du sommet.</param>
        /// <returns>Indice dans la list, -1 si le sommet est absent.</returns>
        public int GetVertexIndex(int id)
        {
            // On recherche le sommet dont on veut connaitre l'indice.                        
            int idIndex = id; 
            // On prépare le terrain.
            if (idIndex > List.Count - 1)
                idIndex = List.Count - 1;

            // The walk starts at index = id, assuming Ids roughly match positions, as after
            // SortVertexCollection. It moves down while the Id is too big and up while it is too
            // small. The step limit stops endless swapping when the id is missing, for example Ids
            // 1 and 3 when looking for 2. For an empty list or a negative id the loop is skipped.
            int steps = 0;

            // On cherche le sommet en tournant comme dans le jeu du chaud et du froid.
            while (idIndex >=0 && idIndex <= List.Count - 1 && steps++ < List.Count)
            {
                // A hard cast: a plain Point3D met during the walk throws. The scan below uses
                // 'as' instead.
                Vertex vertex = (Vertex)List[idIndex];

                // Test si on a pas trouvé le bon indice.
                if (vertex.Id == id)
                    return idIndex;

                // On a dépassé le bon indice.
                if (vertex.Id > id)
                    idIndex--;
                else
                    idIndex++; // On avance.                  
            }      
  
            // Si on arrive jusqu'ici, c'est qu'on a pas encore trouvé l'indice.
            // On va itérer sur tous les sommmets à la recheche de l'indice.
            for (int i = 0; i <= List.Count - 1; i++)
            {
                Vertex vertex = List[i] as Vertex;

                if ( null != vertex && id == vertex.Id )
                    return i;
            }

            // Si on arrive jusqu'ici c'est qu'on a pas trouvé de sommet.
            // On renvoie alors -1 pour dire que l'on a rien trouvé.
            return -1;
        }

        /// <summary>
        /// Teste si le point est dans la collection de points.
        /// </summary>
        /// <param name="point">Point à tester.</param>
        /// <returns>Vrai si c'est le cas, Faux sinon.</returns>
        public bool IsPointIn(Point3D point)
        {
            // Fewer than three points cannot enclose an area.
            if (List.Count <= 2)
                return false;

            // Winding number counted by quadrants around the test point. Quad gives 0 for upper
            // right, 1 for upper left, 2 for lower left and 3 for lower right, which is
            // counterclockwise order.
            int			i0, i1;
            Point3D     pi0;
            double		dat, datA;
            int      	uWindingNumber = 0;

            // Starting from the last point closes the polygon, so the first point is not repeated
            // at the end.
            pi0 = (Point3D)List[List.Count - 1];

            i0 = Quad(pi0, point);
		
            // on tourne autour de la liste des points au sein
            // de la polyline 
            foreach (Point3D pi1 in List) 
            {
                i1 = Quad(pi1, point);				/* get quads involved	  */
                if (i0 != i1) 
                {								/* different quads ?	  */
                    // + binds tighter than &, so this is (i0 + 1) mod 4, which wraps 3 to 0. A
                    // step to the next quadrant counts +1 and a step back counts -1.
                    if ((i0 + 1 & 3) == i1)				/* Find winding direction */
                        uWindingNumber++;					/* Counterclockwise	  */
                    else if ((i1 + 1 & 3) == i0)
                        uWindingNumber--;					/* Clockwise		  */
                    else 
                    {								/* Grumble, slow method!  */
                        // An edge jumping to the opposite quadrant passed on one side or the other
                        // of the test point. This cross-product comparison picks the side and so
                        // whether it counts +2 or -2.
                        dat = pi0.Y - pi1.Y;		
                        dat *= point.X - pi0.X;		/* Turn direction	=     */
                        datA = pi0.X - pi1.X;		/* (dy0-dy1)*(x-x0)      */
                        dat += pi0.Y * datA;		/* -	            -    */
                        datA *= point.Y;			/* (dx0-dx1)*(y-y0)      */

                        if (dat > datA)
                            uWindingNumber += 2;
                        else 
                            uWindingNumber -= 2;

                    }
                }

                pi0 = pi1;
                i0 = i1;
            }

            // A full turn sums to ±4. Any nonzero total counts as inside, so areas covered twice
            // by a self-crossing outline are inside too.
            return (uWindingNumber != 0);
        }

        /// <summary>
        /// Définis dans quel espace le point testé se trouve.
        /// </summary>
        /// <param name="pt">Point testé permettant de donner son espace.</param>
        /// <param name="orig">Point permettant de décaler les espaces.</param>
        /// <returns>Espace atrouvé.</returns>
        static int Quad(Point3D pt, Point3D orig)
        {
            // A point with equal X falls in 0 or 3, and one with equal Y in 0 or 1.
            if (pt.X < orig.X) 
            {
                if (pt.Y < orig.Y)
                    return 2;
                else
                    return 1;
            }

            if (pt.Y < orig.Y)
                return 3;
            else
                return 0;
        }
        #endregion
    }
}
