using System;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.Events.MidiEvents;
using IxnoRa.SmfLibraries.Events.SystemExclusiveEvents;

namespace IxnoRa.SmfLibraries.Events
{
    /// <summary>
    /// SMFイベントの訪問者に共通の動作を提供するヘルパークラスです。
    /// </summary>
    /// <remarks>
    /// このヘルパークラスでは、すべてのメソッドは既定の動作を提供します。 
    /// <see cref="SmfFile"/>と<see cref="SmfTrack"/>の定義されているメソッドは、目的とする動作になります。 
    /// <see cref="ISmfEventVisitor"/>および<see cref="ISysExEventVisitor"/>、
    /// <see cref="IMidiEventVisitor"/>、<see cref="IMetaEventVisitor"/>で定義されているメソッドは、何もしないようになっています。
    /// </remarks>
    /// <seealso cref="ISmfEventVisitor"/>
    /// <seealso cref="ISysExEventVisitor"/>
    /// <seealso cref="IMidiEventVisitor"/>
    /// <seealso cref="IMetaEventVisitor"/>
    public abstract class SmfEventVisitor : ISmfEventVisitor
    {
        /// <summary>
        /// 指定した<see cref="SmfFile"/>を訪問し、すべてのトラックの訪問処理を実行します。
        /// </summary>
        /// <param name="smfFile">訪問対象の<see cref="SmfFile"/>を指定します。</param>
        /// <exception cref="ArgumentNullException"><paramref name="smfFile"/>が<b>null</b>(Visual Basicでは<b>Nothing</b>)です。</exception>
        public virtual void Visit(SmfFile smfFile)
        {
            // A null file is rejected before any track is visited, so an override that calls this
            // base method keeps the same argument check.
            if (smfFile == null) throw new ArgumentNullException("smfFile");

            // Tracks are visited in the order the Tracks collection returns them, and each track
            // calls back into Visit(SmfTrack) through Accept. An override of this method that does
            // not call the base visits no tracks and no events at all, and an empty track
            // collection simply visits nothing. Overriding Visit(SmfTrack) in a derived class is
            // the hook for per-track work, because Accept always dispatches to the most derived
            // override.
            foreach (var item in smfFile.Tracks)
                item.Accept(this);
        }

        /// <summary>
        /// 指定した<see cref="SmfTrack"/>を訪問し、すべてのイベントの訪問処理を実行します。
        /// </summary>
        /// <param name="smfTrack">訪問対象の<see cref="SmfTrack"/>を指定します。</param>
        /// <exception cref="ArgumentNullException"><paramref name="smfTrack"/>が<b>null</b>(Visual Basicでは<b>Nothing</b>)です。</exception>
        public virtual void Visit(SmfTrack smfTrack)
        {
            // Checked here as well as through SmfFile, because SmfTrack.Accept is public and can
            // be called on a lone track.
            if (smfTrack == null) throw new ArgumentNullException("smfTrack");

            // Events are visited in the order they were read from the track, so any running total
            // of delta times that a derived visitor keeps must follow this order. No Visit
            // overload takes SmfEventBase, so the event's own Accept is what reaches one of the
            // typed overloads below. The typed overloads all do nothing by default, so a derived
            // visitor overrides only the events it needs. An empty event array visits nothing.
            foreach (var item in smfTrack.Events)
                item.Accept(this);
        }

        #region ISysExEventVisitorの実装

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <param name="sysExEvent"></param>
        public virtual void Visit(SystemExclusiveEvent sysExEvent)
        {
        }

        #endregion

        #region IMidiEventVisitorの実装

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"ノートオフ"の訪問処理です。
        /// </remarks>
        /// <param name="noteOffEvent">ノートオフイベントを表す<see cref="NoteOffEvent"/>を指定します。</param>
        public virtual void Visit(NoteOffEvent noteOffEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"ノートオン"の訪問処理です。
        /// </remarks>
        /// <param name="noteOnEvent">ノートオンイベントを表す<see cref="NoteOnEvent"/>を指定します。</param>
        public virtual void Visit(NoteOnEvent noteOnEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"ポリフォニック・キー・プレッシャー"の訪問処理です。
        /// </remarks>
        /// <param name="polyphonicKeyPressureEvent">ポリフォニック・キー・プレッシャーイベントを表す<see cref="PolyphonicKeyPressureEvent"/>を指定します。</param>
        public virtual void Visit(PolyphonicKeyPressureEvent polyphonicKeyPressureEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"コントロール・チェンジ"の訪問処理です。
        /// </remarks>
        /// <param name="controlChangeEvent">コントロール・チェンジイベントを表す<see cref="ControlChangeEvent"/>を指定します。</param>
        public virtual void Visit(ControlChangeEvent controlChangeEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"チャネル・モード・メッセージ"の訪問処理です。
        /// </remarks>
        /// <param name="channelModeMessageEvent">チャネル・モード・メッセージイベントを表す<see cref="ChannelModeMessageEvent"/>を指定します。</param>
        public virtual void Visit(ChannelModeMessageEvent channelModeMessageEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"プログラム・チェンジ"の訪問処理です。
        /// </remarks>
        /// <param name="programChangeEvent">プログラム・チェンジイベントを表す<see cref="ProgramChangeEvent"/>を指定します。</param>
        public virtual void Visit(ProgramChangeEvent programChangeEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"チャネル・プレッシャー"の訪問処理です。
        /// </remarks>
        /// <param name="channelPressureEvent">チャネル・プレッシャーイベントを表す<see cref="ChannelPressureEvent"/>を指定します。</param>
        public virtual void Visit(ChannelPressureEvent channelPressureEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これはMIDIメッセージ"ピッチ・ベンド・チェンジ"の訪問処理です。
        /// </remarks>
        /// <param name="pitchBendChangeEvent">ピッチ・ベンド・チェンジイベントを表す<see cref="PitchBendChangeEvent"/>を指定します。</param>
        public virtual void Visit(PitchBendChangeEvent pitchBendChangeEvent)
        {
        }

        #endregion

        #region IMetaEventVisitorの実装

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"不明なメタイベント"の訪問処理です。
        /// </remarks>
        /// <param name="unknownMetaEvent">不明なメタイベントを表す<see cref="UnknownMetaEvent"/>を指定します。</param>
        public virtual void Visit(UnknownMetaEvent unknownMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"シーケンス番号"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="sequenceNumberMetaEvent">"シーケンス番号"メタイベントを表す<see cref="SequenceNumberMetaEvent"/>を指定します。</param>
        public virtual void Visit(SequenceNumberMetaEvent sequenceNumberMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"テキスト"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="textMetaEvent">"テキスト"メタイベントを表す<see cref="TextMetaEvent"/>を指定します。</param>
        public virtual void Visit(TextMetaEvent textMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"著作権表示"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="copyrightMetaEvent">"著作権表示"メタイベントを表す<see cref="CopyrightMetaEvent"/>を指定します。</param>
        public virtual void Visit(CopyrightMetaEvent copyrightMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"トラック名"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="trackNameMetaEvent">"トラック名"メタイベントを表す<see cref="TrackNameMetaEvent"/>を指定します。</param>
        public virtual void Visit(TrackNameMetaEvent trackNameMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"楽器名"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="instrumentalMetaEvent">"楽器名"メタイベントを表す<see cref="InstrumentalMetaEvent"/>を指定します。</param>
        public virtual void Visit(InstrumentalMetaEvent instrumentalMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"歌詞"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="lyricMetaEvent">"歌詞"メタイベントを表す<see cref="LyricMetaEvent"/>を指定します。</param>
        public virtual void Visit(LyricMetaEvent lyricMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"マーカー"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="markerMetaEvent">"マーカー"メタイベントを表す<see cref="MarkerMetaEvent"/>を指定します。</param>
        public virtual void Visit(MarkerMetaEvent markerMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"キュー・ポイント"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="cuePointMetaEvent">"キュー・ポイント"メタイベントを表す<see cref="CuePointMetaEvent"/>を指定します。</param>
        public virtual void Visit(CuePointMetaEvent cuePointMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"MIDIチャネルのプレフィックス"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="midiChannelPrefixMetaEvent">"MIDIチャネルのプレフィックス"メタイベントを表す<see cref="MidiChannelPrefixMetaEvent"/>を指定します。</param>
        public virtual void Visit(MidiChannelPrefixMetaEvent midiChannelPrefixMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"トラック終端"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="endOfTrackMetaEvent">"トラック終端"メタイベントを表す<see cref="EndOfTrackMetaEvent"/>を指定します。</param>
        public virtual void Visit(EndOfTrackMetaEvent endOfTrackMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"テンポ変更"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="setTempoMetaEvent">"テンポ変更"メタイベントを表す<see cref="SetTempoMetaEvent"/>を指定します。</param>
        public virtual void Visit(SetTempoMetaEvent setTempoMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"拍子"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="beatMetaEvent">"拍子"メタイベントを表す<see cref="BeatMetaEvent"/>を指定します。</param>
        public virtual void Visit(BeatMetaEvent beatMetaEvent)
        {
        }

        /// <summary>
        /// 何も行いません。
        /// </summary>
        /// <remarks>
        /// これは"調"メタイベントの訪問処理です。
        /// </remarks>
        /// <param name="tonalityMetaEvent">"調"メタイベントを表す<see cref="TonalityMetaEvent"/>を指定します。</param>
        public virtual void Visit(TonalityMetaEvent tonalityMetaEvent)
        {
        }

        #endregion
    }
}
