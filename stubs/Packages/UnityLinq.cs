// Stand-in for the LINQ to GameObject package (not its code): the two queries Remover makes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unity.Linq
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The object and every descendant, inactive ones included, depth first.
        /// </summary>
        public static IEnumerable<GameObject> DescendantsAndSelf(this GameObject origin)
        {
            return Engine.Subtree(origin);
        }

        /// <summary>
        /// The first component of the type on each object that has one.
        /// </summary>
        public static IEnumerable<T> OfComponent<T>(this IEnumerable<GameObject> source) where T : Component
        {
            return source.Select(go => go.GetComponent<T>()).Where(c => c != null);
        }
    }
}
