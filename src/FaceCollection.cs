using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Description résumée de FaceCollection.
    /// </summary>
    public class FaceCollection : CollectionBase, ICloneable
    {
        #region Indexer
        /// <summary>
        /// Renvoie la face suivant son numéro dans la liste.
        /// </summary>
        public Face this[int nId]
        {
            get { return ((Face)List[nId]); }
            set { List[nId] = value; }
        }
        #endregion

        #region ctors
        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public FaceCollection()
        {
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="other">Collection à copier.</param>
        public FaceCollection(FaceCollection other)
        {
            // Each face is cloned, so editing the copy never changes the source collection.
            foreach (Face face in other)
                Add((Face)face.Clone());
        }
        #endregion


        #region Methods
        /// <summary>
        /// Clone la classe.
        /// </summary>
        /// <returns>Copie de la classe.</returns>
        public object Clone()
        {
            FaceCollection copy = new FaceCollection(this);
            return copy;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Ajoute une facette à la collection.
        /// </summary>
        /// <param name="face">Facette à ajouter.</param>
        public void Add(Face face)
        {
            // No check for null or for a face already in the list.
            this.List.Add(face);
        }
        #endregion
    }
}
