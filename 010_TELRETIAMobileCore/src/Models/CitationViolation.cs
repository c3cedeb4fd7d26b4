/*
 * Violation attached to a citation and cached in SQLite, with two helpers that shorten long text
 * for display.
 */
using Newtonsoft.Json;
using TELRETIA.Mobile.Core.Interfaces;
using SQLite;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class CitationViolation : IClientCacheDatabase
	{
		[PrimaryKey, AutoIncrement]
		public int SqliteId { get; set; }
		public string CitationId { get; set; }

		public int ViolationId { get; set; }
		public int Id { get; set; }
		public bool IsInactive { get; set; }
		public string Violation { get; set; }
		public string Description { get; set; }
		public decimal FineAmount { get; set; }

		/// <summary>
		/// Null or text of up to 40 characters is returned as is. A 50-character value becomes its
		/// first 37 characters plus " ...", 41 characters in all.
		/// </summary>
		public string ShortenedViolationText
		{
			get
			{
				if (this.Violation == null || this.Violation.Length <= 40) return this.Violation;
				return this.Violation.Substring(0, 37) + " ...";
			}
		}

		/// <summary>
		/// Applies the same 40/37 rule to Description.
		/// </summary>
		public string ShortenedDescriptionText
		{
			get
			{
				if (this.Description == null || this.Description.Length <= 40) return this.Description;
				return this.Description.Substring(0, 37) + " ...";
			}
		}
	}

}
