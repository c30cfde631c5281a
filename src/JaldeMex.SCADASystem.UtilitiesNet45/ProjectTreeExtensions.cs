/*
 * Compares two sets of project trees, matched by project Id, and reports added, deleted and
 * modified project entities plus a flag for structural change. The structural check walks each
 * matched pair with DepthFirstTraversal and compares the two Id sequences. Matched trees are
 * removed from working copies, so whatever is left over becomes the added or deleted projects.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.SCADASystem
{
	public static class ProjectTreeExtensions
	{
		#region Public Methods

		public static TreeChange GetProjectTreeChanges(this IReadOnlyCollection<IProjectTree> oldTree, IReadOnlyCollection<IProjectTree> newTree)
		{
			// Uses a new EntityFieldComparer as the equality test for project entities.
			return GetProjectTreeChanges(oldTree, newTree, new EntityFieldComparer());
		}

		public static TreeChange GetProjectTreeChanges(this IReadOnlyCollection<IProjectTree> oldTree, IReadOnlyCollection<IProjectTree> newTree, IEqualityComparer<IEntity> entityComparer)
		{
			var addedProjects = new List<IEntity>();
			var deletedProjects = new List<IEntity>();
			var modifiedProjects = new List<TreeChange.EntityPair>();

			// These copies are sorted by Id, so the added and deleted lists come out in Id order;
			// the input collections are left unchanged.
			var sortedOldTree = oldTree.OrderBy(x => x.ProjectEntity.Id).ToList();
			var sortedCurrentTree = newTree.OrderBy(x => x.ProjectEntity.Id).ToList();

			var structureChanged = false;

			// The loop runs backwards so that RemoveAt(i) only shifts items already visited.
			for (var i = sortedOldTree.Count - 1; i >= 0; i--)
			{
				var oldProjectTree = sortedOldTree[i];
				var projectTreeIndex = sortedCurrentTree.FindIndex(tree => tree.ProjectEntity.Id == oldProjectTree.ProjectEntity.Id);

				// ReSharper disable once InvertIf
				if (projectTreeIndex == -1)
				{
					// The unmatched old tree stays in sortedOldTree and is reported as deleted.
					structureChanged = true;
				}
				else
				{
					var projectTree = sortedCurrentTree[projectTreeIndex];

					if (!entityComparer.Equals(projectTree.ProjectEntity, oldProjectTree.ProjectEntity))
					{
						modifiedProjects.Add(new TreeChange.EntityPair
						{
							OldProject = oldProjectTree.ProjectEntity,
							NewProject = projectTree.ProjectEntity
						});
					}

					// remove the common element (first filter)
					sortedCurrentTree.Remove(projectTree);
					// A project present only in the new set never reaches this loop; it is
					// reported only through AddedProjects.
					sortedOldTree.RemoveAt(i);

					// Once a change is found, the remaining traversals are skipped because the
					// flag cannot turn false again.
					if (!structureChanged)
					{
						var oldChildren = oldProjectTree.DepthFirstTraversal().Select(x => x.ProjectEntity.Id).ToList();
						var newChildren = projectTree.DepthFirstTraversal().Select(x => x.ProjectEntity.Id).ToList();

						// compare project children
						if (oldChildren.Count == newChildren.Count)
						{
							// For example, [1,4,5] against [1,5,4] has equal counts but differs at
							// position 1, so include order counts as structure.
							if (oldChildren.Where((id, j) => id != newChildren[j]).Any())
							{
								structureChanged = true;
							}
						}
						else
						{
							structureChanged = true;
						}
					}
				}
			}

			// The trees left in each list had no match.
			addedProjects.AddRange(sortedCurrentTree.Select(x => x.ProjectEntity));

			deletedProjects.AddRange(sortedOldTree.Select(x => x.ProjectEntity));

			return new TreeChange
			{
				StructureChanged = structureChanged,
				AddedProjects = addedProjects,
				DeletedProjects = deletedProjects,
				ModifiedProjects = modifiedProjects,
			};
		}

		/// <summary>
		///     The tree itself first, then the traversal of each included project in order.
		/// </summary>
		public static IEnumerable<IProjectTree> DepthFirstTraversal(this IProjectTree projectTree)
		{
			yield return projectTree;
			// A root A with children B (which includes D) and C yields A, B, D, C, produced lazily
			// through nested iterators.
			foreach (var descendant in projectTree.Children.SelectMany(child => child.DepthFirstTraversal()))
			{
				yield return descendant;
			}
		}

		#endregion
	}
}
