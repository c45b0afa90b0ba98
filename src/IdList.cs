/*
 * Keeps an ordered list of unique integer ids in memory and stores it as comma-separated text in
 * id_list.txt, in a folder named after the executing assembly under the user's application data.
 * Add, Remove, Move and Clear change the list and raise ListChanged. Load and Save only move the
 * list to and from the file and raise no event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RenlaRix.Core.Utils;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF
{
    public class IdList
    {
        private static readonly string ID_LIST_FILE_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Assembly.GetExecutingAssembly().GetName().Name, "id_list.txt");
        private const char ID_LIST_DELIMETER = ',';
        public List<int> List = new();

        public EventHandler ListChanged;

        public void Add(int id)
        {
            // Duplicates are ignored without raising ListChanged, so each id appears at most once
            // through Add.
            if (List.Contains(id)) return;
            List.Add(id);
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(int id)
        {
            if (!List.Contains(id)) return;
            List.Remove(id);
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Load()
        {
            // The list is emptied first, so a missing or empty file leaves no ids. Duplicates in
            // the file are kept as they are.
            List.Clear();
            if (File.Exists(ID_LIST_FILE_PATH) is false) return;

            string content = File.ReadAllText(ID_LIST_FILE_PATH);
            if (string.IsNullOrEmpty(content)) return;
            // Every token is parsed before any is added, so a non-numeric token throws and leaves
            // the list empty.
            foreach (int id in content.Split(ID_LIST_DELIMETER).Select(int.Parse).ToList())
                List.Add(id);
        }

        public void Save()
        {
            // For example, [3, 7] is written as "3,7", and an empty list writes an empty file that
            // Load reads back as no ids.
            string content = string.Join(ID_LIST_DELIMETER.ToString(), List);
            DirectoryUtils.EnsureDirectory(Path.GetDirectoryName(ID_LIST_FILE_PATH));
            File.WriteAllText(ID_LIST_FILE_PATH, content);
        }

        internal void Move(int oldIndex, int newIndex)
        {
            ListUtils.Move(List, oldIndex, newIndex);
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Clear()
        {
            // A new instance is assigned rather than cleared, so code still holding the old List
            // reference keeps the old ids.
            List = new();
            ListChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
