/*
 * Generates a QueueTable pair from stored TextFileInfo settings. The settings overload must run
 * first, because the generator reads parameters without a null check. Two LineResolver candidates
 * are drawn at random and kept only when they pass checks against the exponent and Certainty.
 * Candidates are redrawn until their ToggleReference combination has exactly Strength bits; the
 * remaining values are then derived and packed into a SelectionTree and a PackageTree.
 */
using SyroNor.Core.Logging;
namespace SyroNor.Utility
{
	internal class ToolboxDictionary
	{
		private const int DefaultCertainty = 12;

		private TextFileInfo parameters;

		/// <summary>
		/// Exponent used whenever the settings do not supply their own parameters.
		/// </summary>
		private static readonly LineResolver defaultPublicExponent = LineResolver.DetachAddin((long)WindowSettings.GenerateCondition(11864));

		public ToolboxDictionary()
		{
		}

		/// <summary>
		/// When TextFileConverter yields non-null for settings, NetworkManager supplies the
		/// parameters. Otherwise they are built from the settings' source and strength, the default
		/// exponent and a configured certainty.
		/// </summary>
		internal void GenerateCondition(FunctionSerializer settings)
		{
			if (TextFileConverter.GenerateCondition(settings) != null)
			{
				this.parameters = NetworkManager.GenerateCondition(settings);
				return;
			}
			this.parameters = new TextFileInfo(ToolboxDictionary.defaultPublicExponent, settings.RandomSource, settings.Strength, WindowSettings.GenerateCondition(11836));
		}

		internal QueueTable GenerateCondition()
		{
			int firstLength = (this.parameters.Strength + WindowSettings.GenerateCondition(11840)) / WindowSettings.GenerateCondition(11844);
			// Taking the remainder means the two candidate lengths always add up to Strength.
			int secondLength = this.parameters.Strength - firstLength;
			LineResolver exponent = this.parameters.PublicExponent;
			LineResolver first;
			LineResolver second;
			LineResolver modulus;
			while (true)
			{
				// first is redrawn until the PathCollection test on RemoveMemory with the exponent
				// fails, the Certainty test passes, and the FreeCondition test passes.
				first = new LineResolver(firstLength, WindowSettings.GenerateCondition(11848), this.parameters.RandomSource);
				if (!PathCollection.GenerateCondition(first.RemoveMemory(exponent), LineResolver.h) && first.GenerateCondition(this.parameters.Certainty) && PathCollection.GenerateCondition(exponent.FreeCondition(first.QuoteProject(LineResolver.h)), LineResolver.h))
				{
					break;
				}
			}
			while (true)
			{
				second = new LineResolver(secondLength, WindowSettings.GenerateCondition(11852), this.parameters.RandomSource);
				// second must also differ from first. When the combined value has the wrong bit
				// length, first becomes first.ReplacePlugin(second) and a new second is drawn, so
				// this loop may run many times.
				if (!PathCollection.GenerateCondition(second, first) && !PathCollection.GenerateCondition(second.RemoveMemory(exponent), LineResolver.h) && second.GenerateCondition(this.parameters.Certainty) && PathCollection.GenerateCondition(exponent.FreeCondition(second.QuoteProject(LineResolver.h)), LineResolver.h))
				{
					modulus = first.ToggleReference(second);
					if (modulus.get_DetachAddin() == this.parameters.Strength)
					{
						break;
					}
					first = first.ReplacePlugin(second);
				}
			}
			// Orders the two candidates by iq before derivation, because the coefficient below
			// depends on which one is first.
			if (first.iq(second) < WindowSettings.GenerateCondition(11856))
			{
				LineResolver swap = first;
				first = second;
				second = swap;
			}
			// privateExponent comes from the exponent and the combination of both reduced
			// candidates; two per-candidate values and a coefficient are then derived from it.
			LineResolver firstLess = first.QuoteProject(LineResolver.h);
			LineResolver secondLess = second.QuoteProject(LineResolver.h);
			LineResolver product = firstLess.ToggleReference(secondLess);
			LineResolver privateExponent = exponent.CheckPartition(product);
			LineResolver item = privateExponent.InsertTemplate(firstLess);
			LineResolver item2 = privateExponent.InsertTemplate(secondLess);
			LineResolver coefficient = second.CheckPartition(first);
			// The public part receives only modulus and exponent, while the private part receives
			// all eight values.
			return new QueueTable(new SelectionTree(WindowSettings.GenerateCondition(11860) != 0, modulus, exponent), new PackageTree(modulus, exponent, privateExponent, first, second, item, item2, coefficient));
		}
	}
}
