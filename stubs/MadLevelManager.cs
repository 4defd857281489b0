// Stands in for the Mad Level Manager plug-in: a small working replacement written from gamePlay's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Level, Other }

		public static string arguments = "", currentLevelName, currentGroupName;
		public static MadLevelConfiguration activeConfiguration;

		// This configuration has no extensions.
		public static bool hasExtension => false;
		public static bool CanContinue() => hasExtension;
		public static void Continue() => throw new InvalidOperationException("the level has no extension to continue");

		public static void LoadLevelByName(string levelName) => Load(activeConfiguration.FindLevelByName(levelName));
		public static bool HasNextInGroup(Type levelType) => Next(levelType) != null;
		public static void LoadNextInGroup(Type levelType) => Load(Next(levelType));

		static MadLevelConfiguration.Level Next(Type levelType)
		{
			var current = activeConfiguration.FindLevelByName(currentLevelName);
			return activeConfiguration.levels
				.Where(l => l.groupId == current.groupId && l.type == levelType && l.order > current.order)
				.OrderBy(l => l.order).FirstOrDefault();
		}

		static void Load(MadLevelConfiguration.Level level)
		{
			currentLevelName = level.name;
			currentGroupName = activeConfiguration.groups.First(g => g.id == level.groupId).name;
			arguments = level.arguments;
			Application.LoadLevel(level.scene);
		}
	}

	public class MadLevelConfiguration
	{
		public class Group
		{
			public int id;
			public string name;
		}

		public class Level
		{
			public string name, scene, arguments = "";
			public MadLevel.Type type;
			public int groupId, order;
		}

		public readonly List<Group> groups = new List<Group>();
		public readonly List<Level> levels = new List<Level>();

		public Level FindLevelByName(string levelName) => levels.FirstOrDefault(l => l.name == levelName);
		public Group FindGroupByName(string groupName) => groups.FirstOrDefault(g => g.name == groupName);
	}

	public static class MadLevelProfile
	{
		// Kept where the example can show it.
		public static readonly Dictionary<string, bool> completed = new Dictionary<string, bool>();
		public static void SetCompleted(string levelName, bool value) => completed[levelName] = value;
	}
}
