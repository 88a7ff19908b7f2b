/*
 * Times a run against real elapsed time and shows it through one Text object. start stamps both
 * the run start and the current lap start. While the state is RUNNING, updateClock rewrites the
 * text every frame. lapFinished stores each lap's duration, and stop stores the total. drawResults
 * then reuses the same Text to print the lap list and the total. pause only changes the state, so
 * the display freezes, but startTime keeps counting in real time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace IxvoRio
{
    public class Clock
    {
        Text time;
        TimeSpan startTime, endTime, currentLapStart;
        List<TimeSpan> lapTimes;

        public enum CLOCK
        {
            NOTSTARTED,
            RUNNING,
            PAUSE,
            STOPPED
        }

        /// <summary>
        /// Stays NOTSTARTED until start is called, so updateClock leaves the "00:00:000" text
        /// untouched until then.
        /// </summary>
        CLOCK running = CLOCK.NOTSTARTED;
        public CLOCK Running
        {
            get { return running; }
        }
        
        string currentMilliSeconds;
        string currentSeconds;
        string currentMinutes;
        public Clock(SpriteBatch _spriteBatch, SpriteFont _font, Vector2 _pos)
        {
            time = new Text("00:00:000", _spriteBatch, _font, _pos);
            lapTimes = new List<TimeSpan>();
        }

        public void updateClock(GameTime _gameTime)
        {
            switch (running)
            {
                case CLOCK.NOTSTARTED: return; // Nothing to do.                
                case CLOCK.RUNNING: //Timer wird aktualisiert
                    // The elapsed time is measured from startTime each frame rather than
                    // accumulated, so frame hitches do not drift the display.
                    time.TextString = getDrawableString(_gameTime.TotalRealTime - startTime);
                    break;
                case CLOCK.PAUSE: return;
                case CLOCK.STOPPED: return;  
            }
        }

        public void draw()
        {
            time.draw();
        }

        /// <summary>
        /// Lap lines step 20 px down from _pos, and the total sits 30 px below the last lap. This
        /// moves and overwrites the shared time Text, so a later draw() shows the total at the new
        /// spot.
        /// </summary>
        public void drawResults(SpriteBatch _spriteBatch, SpriteFont _font, Vector2 _pos)
        {
            Vector2 startPos = _pos;
            int lapNumber = 1;
            foreach (TimeSpan _lapTime in lapTimes)
            {
                startPos.Y += 20;
                Text lapTimeText = new Text(lapNumber + ". Runde: " + getDrawableString(_lapTime), _spriteBatch, _font, startPos);
                lapTimeText.draw();
                lapNumber++;
            }
            startPos.Y += 30;
            time.TextPosition = startPos;
            time.TextString = "Gesamtzeit: " + getDrawableString(endTime);
            time.draw();
        }

        /// <summary>
        /// Calling this again resets both timestamps but keeps lapTimes, so earlier laps remain in
        /// the results.
        /// </summary>
        public void start(GameTime _gameTime)
        {
            startTime = _gameTime.TotalRealTime;
            currentLapStart = _gameTime.TotalRealTime;
            running = CLOCK.RUNNING;
        }

        public void pause()
        {
            running = CLOCK.PAUSE;
        } 

        public void stop(GameTime _gameTime)
        {
            running = CLOCK.STOPPED;
            // Stores a duration, not a timestamp, so drawResults can format it directly.
            endTime = _gameTime.TotalRealTime - startTime;
        }

        public void lapFinished(GameTime _gameTime)
        {
            // The first lap is measured from start, and each later lap from the previous
            // lapFinished call.
            lapTimes.Add(_gameTime.TotalRealTime - currentLapStart);
            currentLapStart = _gameTime.TotalRealTime;
        }
        /*******************************************************************
         * Einfache TimeSpan-Zahlenwerte werden zu einem String zusammengefügt und gibt diesen dann zurück
         */
        private string getDrawableString(TimeSpan _inputToString)
        {
            // Only the 0 to 59 minute component is used, so hours drop out. For 75.5 s the code
            // gives Minutes 1 as "01", Seconds 15 as ":15" and Milliseconds 500 as ":500", which
            // makes "01:15:500".
            currentMinutes = _inputToString.Minutes.ToString();
            string returnString;
            if (_inputToString.Minutes < 10)
                returnString = "0" + currentMinutes;
            else
                returnString = currentMinutes;
            currentSeconds = _inputToString.Seconds.ToString();
            if (_inputToString.Seconds < 10)
                returnString = returnString + ":0" + currentSeconds;
            else
                returnString = returnString + ":" + currentSeconds;
            currentMilliSeconds = _inputToString.Milliseconds.ToString("000");
            returnString = returnString + ":" + currentMilliSeconds; 
            return returnString;
        }
    }
}
