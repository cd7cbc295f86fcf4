/*
 * Saves and loads the high-score list through an EasyStorage shared save device. The constructor
 * registers the device as a game component, asks the player to pick storage, makes sure gamer
 * services exist, and attaches an empty save-completed handler. saveFile writes each score as two
 * lines, the name and then the number, to container "Timed", file "set1.txt". loadFile reads those
 * pairs back in the same order. Both calls do nothing, or return an empty list, while the device
 * is not ready, and checkDevice reports that readiness.
 */
using System;
using System.Collections.Generic;
using EasyStorage;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace duckinator
{
    class XMLScoreParser
    {
        IAsyncSaveDevice saveDevice;

        public XMLScoreParser(Microsoft.Xna.Framework.Game game)
        {
            // specify which languages you are supporting. EasyStorage will report an error if you try to call any method while a device is selected and the current language is not supported
            EasyStorageSettings.SetSupportedLanguages(Language.English, Language.Spanish);

            // add a storage component to your game
            SharedSaveDevice device = new SharedSaveDevice();
            // The device must be a game component so it is updated along with the game.
            game.Components.Add(device);
            saveDevice = device;
            
            // hook up event handlers for a canceled device selector and a disconnected device
            device.DeviceSelectorCanceled += (s, e) => { e.Response = SaveDeviceEventResponse.Force; };
            // Both the cancelled selector and the disconnected device answer with Force, so the
            // two cases get the same response.
            device.DeviceDisconnected += (s, e) => { e.Response = SaveDeviceEventResponse.Force; };

            // prompt the user to choose a device
            device.PromptForDevice();

            // make sure game services are initialized
            GamerServicesDispatcher.WindowHandle = game.Window.Handle;
            // The window handle is set first, and the gamer services component is added only if
            // the dispatcher is not already initialized.
            if (!GamerServicesDispatcher.IsInitialized)
                game.Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(game));
        
            // add save completed event handler
            saveDevice.SaveCompleted += new SaveCompletedEventHandler(saveDevice_SaveCompleted);
        }

        /// <summary>
        /// Subscribed in the constructor but empty, so a finished save has no effect here.
        /// </summary>
        void saveDevice_SaveCompleted(object sender, FileActionCompletedEventArgs args)
        {
        }

        /// <summary>
        /// When the device is not ready, the call returns without writing anything.
        /// </summary>
        public void saveFile(List<HighScore> highScore)
        {
            if (saveDevice.IsReady)
            {
                const string ContainerName = "Timed";

                const string FileName = "set1.txt";

                // An empty list is swapped for a new empty list, so saving still runs and leaves a
                // file with no entries.
                if (highScore.Count == 0)
                    highScore = new List<HighScore>();

                // The save is asynchronous, so the file is written after this method returns.
                saveDevice.SaveAsync(
                    ContainerName,
                    FileName,
                    stream =>
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            foreach (HighScore i in highScore)
                            {
                                writer.WriteLine(i.Name);
                                writer.WriteLine(i.Score.ToString());
                            }
                        }
                    });
            }
        }

        public List<HighScore> loadFile()
        {
            if (saveDevice.IsReady)
            {
                List<HighScore> highScore = new List<HighScore>();

                const string ContainerName = "Timed";

                const string FileName = "set1.txt";

                // A missing file leaves the list empty instead of failing.
                if (saveDevice.FileExists(ContainerName, FileName))
                {
                    saveDevice.Load(
                        ContainerName,
                        FileName,
                        stream =>
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                while (!reader.EndOfStream)
                                {
                                    HighScore temp = new HighScore();
                                    temp.Name = reader.ReadLine();
                                    // Lines are read in name-then-score pairs. With an odd line
                                    // count, the last ReadLine returns null and Convert.ToInt32
                                    // turns null into 0.
                                    temp.Score = Convert.ToInt32(reader.ReadLine());
                                    highScore.Add(temp);
                                }
                            }
                        });
                }
                return highScore;
            }
            else
                return new List<HighScore>();
        }
        /// <summary>
        /// Returns whether the save device is ready, which is the same check saveFile and loadFile
        /// make.
        /// </summary>
        public Boolean checkDevice()
        {
            if (saveDevice.IsReady)
            {
                return true;
            }
            else return false;
        }
    }
}
