/*
 * Pairs two BookmarkQueue values and enforces their roles at construction. The first must report
 * false from get_GenerateCondition and the second true, so a swapped pair throws
 * ArgumentException. The getters return each part as stored.
 */
using System;
using SyroNor.Core.Logging;
namespace SyroNor.Utility
{
	internal class QueueTable
	{
		private readonly BookmarkQueue publicKey;

		private readonly BookmarkQueue privateKey;

		internal QueueTable(BookmarkQueue publicPart, BookmarkQueue privatePart)
		{
			if (publicPart.get_GenerateCondition())
			{
				throw new ArgumentException(TextFileDictionary.GenerateCondition(13238), TextFileDictionary.GenerateCondition(13281));
			}
			if (!privatePart.get_GenerateCondition())
			{
				throw new ArgumentException(TextFileDictionary.GenerateCondition(13312), TextFileDictionary.GenerateCondition(13357));
			}
			this.publicKey = publicPart;
			this.privateKey = privatePart;
		}

		internal BookmarkQueue get_GenerateCondition()
		{
			return this.publicKey;
		}

		internal BookmarkQueue get_DetachAddin()
		{
			return this.privateKey;
		}
	}
}
