/*
 * Keeps one process-wide best score in the static _highestScore and stores it as a single text
 * line in the application's isolated storage, in the file named by _fileName. WriteOutHighScore
 * saves whatever value the field holds. ReadHighScore reloads the field from the file and returns
 * it, falling back to 10000 when no value can be read. Callers set _highestScore themselves
 * between the two calls, because the class never compares scores.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace GameHelper.Data
{
    public class HighScore
    {
        #region 定数の定義
        public static readonly String _fileName;
        #endregion

        #region フィールド
        public static UInt64 _highestScore;
        private const UInt64 DefaultValue = 10000;
        #endregion

        #region コンストラクタ
        static HighScore()
        {
            _fileName = "threeminuteshooting01_highscore.txt";
        }
        #endregion

        public static void WriteOutHighScore()
        {
            // Any exception while opening or writing is caught and discarded, so a failed save is
            // silent and the caller is not told.
            try
            {
                using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // FileMode.Create truncates an existing file, so each save replaces the
                    // previous score instead of appending to it.
                    using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(_fileName, FileMode.Create, isoFile))
                    {
                        using (StreamWriter sw = new StreamWriter(isoStream))
                        {
                            sw.WriteLine(_highestScore.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static UInt64 ReadHighScore()
        {
            try
            {
                using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // FileMode.Open throws when the file does not exist yet, for example on first
                    // run; that lands in the catch below and yields the default.
                    using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(_fileName, FileMode.Open, isoFile))
                    {
                        using (StreamReader sr = new StreamReader(isoStream))
                        {
                            var HSLine = sr.ReadLine();

                            // An empty file gives a null first line and also falls back to the
                            // default of 10000.
                            if (HSLine != null)
                            {
                                _highestScore = UInt32.Parse(HSLine);
                            }
                            else
                            {
                                _highestScore = DefaultValue;
                            }
                        }
                    }
                }
            }
            catch {
                _highestScore = DefaultValue;
            }

            return _highestScore;
        }

    }
}
