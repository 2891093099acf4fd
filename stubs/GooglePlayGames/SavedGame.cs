// Stand-in for GooglePlayGames.BasicApi.SavedGame: each saved game is a file in a folder per player under Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum DataSource { ReadNetworkOnly = 2 }
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }
	public enum SavedGameRequestStatus { Success = 1, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
	}

	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }
		public byte[] UpdatedPngCoverImage { get; private set; }

		public struct Builder
		{
			string description;
			TimeSpan? playedTime;
			byte[] cover;
			public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { playedTime = newPlayedTime; return this; }
			public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage) { cover = newPngCoverImage; return this; }
			public SavedGameMetadataUpdate Build() =>
				new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime, UpdatedPngCoverImage = cover };
		}
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public bool IsOpen { get; set; }
		public string Filename { get; set; }
		public string Description { get; set; }
		public TimeSpan TotalTimePlayed { get; set; }
	}

	class FileSavedGameClient : ISavedGameClient
	{
		readonly string folder;
		internal FileSavedGameClient(string playerId) { folder = Path.Combine(Application.persistentDataPath, "GooglePlayGames", playerId); }

		string PathOf(ISavedGameMetadata m) => Path.Combine(folder, m.Filename + ".sav");

		/// <summary>Opens the named save, made empty when it does not exist yet (one local copy, so nothing conflicts).</summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
		{
			if (string.IsNullOrEmpty(filename)) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
			// Description and played time are not kept on disk, so a reopened save always comes
			// back with a null description and zero time, where the plugin returns the stored
			// metadata; source and strategy are ignored.
			completedCallback(SavedGameRequestStatus.Success, new SavedGameMetadata { IsOpen = true, Filename = filename });
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			if (metadata == null || !metadata.IsOpen) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
			string path = PathOf(metadata);
			completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}

		/// <summary>Writes the data and closes the metadata; the callback gets the new, closed metadata.</summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
		{
			var open = metadata as SavedGameMetadata;
			if (open == null || !open.IsOpen || updatedBinaryData == null) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(PathOf(open), updatedBinaryData);
			open.IsOpen = false;
			// The cover image in the update is dropped; the plugin stores it with the save.
			completedCallback(SavedGameRequestStatus.Success, new SavedGameMetadata
			{
				Filename = open.Filename,
				Description = updateForMetadata.UpdatedDescription ?? open.Description,
				TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? open.TotalTimePlayed,
			});
		}
	}
}
