using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as `dotnet run --project example` does, each test from the statics of a new process.
public abstract class Play
{
	static List<(FieldInfo field, object value)> first;

	// Every static back to its first value, with new collections in place of the used ones.
	protected Play()
	{
		if (first == null)
		{
			first = new List<(FieldInfo, object)>();
			foreach (Assembly assembly in new[] { typeof(GameState).Assembly, typeof(Host).Assembly })
				foreach (Type type in assembly.GetTypes())
					if (!type.ContainsGenericParameters)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!field.IsLiteral && !field.IsInitOnly) first.Add((field, field.GetValue(null)));
		}
		foreach (var (field, value) in first)
		{
			bool fresh = value is System.Collections.IEnumerable && !(value is string) || value is System.Random;
			field.SetValue(null, fresh ? Activator.CreateInstance(value.GetType()) : value);
		}
	}

	// Starts the host, then runs the commands; returns what was logged.
	static StringWriter all;

	protected static string Start(params string[] commands)
	{
		Console.SetOut(all = new StringWriter());
		Host.Start();
		return Run(commands);
	}

	protected static string Run(params string[] commands)
	{
		int from = all.GetStringBuilder().Length;
		foreach (string command in commands) Host.Run(command);
		return all.ToString().Substring(from);
	}

	protected static string Log()
	{
		return all.ToString();
	}

	protected static GameObject Find(string name)
	{
		return Engine.objects.Find(g => g.name == name);
	}

	protected static List<GameObject> Active(string name)
	{
		return Engine.objects.FindAll(g => g.name == name && g.activeInHierarchy);
	}

	protected static void InOrder(string log, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int found = log.IndexOf(part, at);
			Assert.True(found >= 0, "missing, or out of order: " + part);
			at = found + part.Length;
		}
	}
}
