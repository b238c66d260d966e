/*
 * Holds one poll's detail row as bindable properties on Prism's BindableBase, so each setter goes
 * through SetProperty and raises PropertyChanged when the stored value changes. Most inputs are
 * raw strings. A few read-only properties turn them into display values on every read: a
 * reformatted date, a parsed boolean, approve and disapprove labels built from the Spread object,
 * and a "0"/"1" TypeId taken from IsDALDEFENAverageData. These computed values keep no state of
 * their own and raise no notification of their own, so they show whatever the backing fields hold
 * at the moment of the read.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace pridelix.Models.Polls
{
    public class PollDetailsModel: BindableBase
    {
        #region Private variable for property

        private string _id;
        private string _type;
        private string _pollsterName;
        private string _date;
        private string _daldefenAvgDate;
        private string _daldefenAvgChange;
        private List<CandidateModel> _candidates;
        private SpreadModel _spread;
        private string _dataUpdateDate;
        private string _dataUrl;
        private string _dataStartDate;
        private string _dataAltDate;
        private string _dataOrder;
        private string _dataInRcpavg;
        private string _dataEndDate;
        private string _dataConfidenceInterval;
        private string _dataSuperscript;
        private string _dataSuperscriptData;
        private string _dataPollsterTitle;
        private string _dataSampleSize;
        private string _dataSampleSizeSuffix;
        private string _dataMarginError;
        private string _dataUndecided;
        private string _dataWeight;
        private string _dataShow;
        private string _partisanPoll;
        private string _pollsterId;
        private string _pollsterType;
        private string _pollsterShortName;
        private string _pollsterUrl;
        /// <summary>
        /// Backing flag for IsDALDEFENAverageData; it decides whether the Approved and Disapprove
        /// labels are built, and which TypeId is returned.
        /// </summary>
        private bool _isDALDEFENAverageData;

        #endregion

        #region Public variable for property

        /// <summary>
        /// Set-only, like most properties here: SetProperty stores the value and raises
        /// PropertyChanged under this property's name only when the value differs from the stored
        /// one.
        /// </summary>
        public string Id { set => SetProperty(ref _id, value); }
        public string Type { get => _type; set => SetProperty(ref _type, value); }
        public string PollsterName { get => _pollsterName; set => SetProperty(ref _pollsterName, value); }
        public string DaldefenAvgDate { set => SetProperty(ref _daldefenAvgDate, value); }
        public string DaldefenAvgChange { set => SetProperty(ref _daldefenAvgChange, value); }
        public string Date { set => SetProperty(ref _date, value); }
        public List<CandidateModel> Candidates { get => _candidates; set => SetProperty(ref _candidates, value); }
        public SpreadModel Spread { get => _spread; set => SetProperty(ref _spread, value); }
        public string DataUpdateDate { set => SetProperty(ref _dataUpdateDate, value); }
        public string DataUrl { set => SetProperty(ref _dataUrl, value); }
        public string DataStartDate { set => SetProperty(ref _dataStartDate, value); }
        public string DataAltDate { set => SetProperty(ref _dataAltDate, value); }
        public string DataOrder { set => SetProperty(ref _dataOrder, value); }
        public string DataInRcpavg { set => SetProperty(ref _dataInRcpavg, value); }
        public string DataEndDate { set => SetProperty(ref _dataEndDate, value); }
        public string DataConfidenceInterval { set => SetProperty(ref _dataConfidenceInterval, value); }
        public string DataSuperscript { set => SetProperty(ref _dataSuperscript, value); }
        public string DataSuperscriptData { set => SetProperty(ref _dataSuperscriptData, value); }
        public string DataPollsterTitle { set => SetProperty(ref _dataPollsterTitle, value); }
        public string DataSampleSize { get => _dataSampleSize; set => SetProperty(ref _dataSampleSize, value); }
        public string DataSampleSizeSuffix { set => SetProperty(ref _dataSampleSizeSuffix, value); }
        public string DataMarginError { get => _dataMarginError; set => SetProperty(ref _dataMarginError, value); }
        public string DataUndecided { set => SetProperty(ref _dataUndecided, value); }
        public string DataWeight { set => SetProperty(ref _dataWeight, value); }
        public string DataShow { set => SetProperty(ref _dataShow, value); }
        public string PartisanPoll { set => SetProperty(ref _partisanPoll, value); }
        public string PollsterId { set => SetProperty(ref _pollsterId, value); }
        public string PollsterType { set => SetProperty(ref _pollsterType, value); }
        public string PollsterShortName { set => SetProperty(ref _pollsterShortName, value); }
        public string PollsterUrl { set => SetProperty(ref _pollsterUrl, value); }
        /// <summary>
        /// Computed from _date on each read, so Date must be set to a non-null string before this
        /// is read.
        /// </summary>
        public string DateFormarted { get => GetFormatedDate(_date); }
        public bool IsDataInRcpavg { get => GetIsDaldefenAvg(); }
        /// <summary>
        /// Both labels pass a fixed key to GetDaldefenSpreadData. When the average flag is off,
        /// they get the update date text instead of a label.
        /// </summary>
        public string Approved { get => GetDaldefenSpreadData("Approved"); }
        public string Disapprove { get => GetDaldefenSpreadData("Disapprove"); }
        public bool IsDALDEFENAverageData { get => _isDALDEFENAverageData; set => SetProperty(ref _isDALDEFENAverageData, value); }
        /// <summary>
        /// "0" for average rows and "1" for all others, read live from the same flag.
        /// </summary>
        public string TypeId => _isDALDEFENAverageData ? "0" : "1";
        #endregion


        #region Common method
        /// <summary>
        /// Trims the input before an exact "yyyy-MM-dd" parse with the invariant culture, so
        /// surrounding spaces are allowed but null input throws.
        /// </summary>
        string GetFormatedDate(string dateString)
        {
            DateTime dateValue;
            DateTime.TryParseExact(dateString.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
            // A failed parse leaves the out value at default(DateTime), so the result is
            // DateTime.MinValue formatted; for example, "YYYY-03-05" becomes "Mar 05, YYYY".
            return dateValue.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Null or empty text skips parsing and returns false. Otherwise bool.TryParse accepts
        /// "true" or "false" in any letter case, and other text such as "1" or "yes" also yields
        /// false.
        /// </summary>
        bool GetIsDaldefenAvg()
        {
            bool isrcpavg = false;

            if (!string.IsNullOrEmpty(_dataInRcpavg))
                bool.TryParse(_dataInRcpavg, out isrcpavg);

            return isrcpavg;
        }
        string GetDaldefenSpreadData(string value)
        {
            var res = "";
            try
            {
                // The update date text is the fallback. It is returned when Spread is null, when
                // no branch matches the key, or when a branch throws, because the empty catch
                // keeps this earlier value.
                res = _dataUpdateDate;
                if (_spread != null)
                {
                    // The approve, disapprove and undecided keys build a label only for average
                    // rows; the other keys ignore the flag. Example: Value "4.5" gives "Approved
                    // -4.5", with two spaces from "Approved " plus " -". A Value starting with "T"
                    // gets "=" instead, and DValue "3" gives "Disapprove +3".
                    if (value == "Approved" && _isDALDEFENAverageData)
                        res = "Approved " + (_spread.Value.StartsWith("T") ? "=" : " -") + _spread.Value;
                    else if (value == "Disapprove" && _isDALDEFENAverageData)
                        res = "Disapprove " + (_spread.DValue.StartsWith("T") ? "=" : "+") + _spread.DValue;
                    else if (value == "Undecided" && _isDALDEFENAverageData)
                        res = "Undecided " + _spread.RaceValue;
                    else if (value == "Spread")
                        res = "Spread is " + _spread.Value;
                    else if (value == "ApprovedA")
                        res = "Approved " + _spread.Value;
                    else if (value == "DisapproveA")
                        res = "Disapprove " + _spread.DValue;
                    else if (value == "UndecidedA")
                        res = "Undecided " + _spread.RaceValue;
                }
            }
            catch { }
            return res;
        }
        #endregion
    }
}
