using IxnoRa.SmfLibraries.Events.MetaEvents;

namespace IxnoRa.SmfLibraries.Events
{
    /// <summary>
    /// メタイベントを訪問する訪問者が実装する必要があるメソッドを定義します。
    /// </summary>
    public interface IMetaEventVisitor
    {
        /// <summary>
        /// "不明なメタイベント"メタイベントを訪問します。
        /// </summary>
        /// <param name="unknownMetaEvent">不明なメタイベントを表す<see cref="UnknownMetaEvent"/>を指定します。</param>
        void Visit(UnknownMetaEvent unknownMetaEvent);

        /// <summary>
        /// "シーケンス番号"メタイベントを訪問します。
        /// </summary>
        /// <param name="sequenceNumberMetaEvent">"シーケンス番号"メタイベントを表す<see cref="SequenceNumberMetaEvent"/>を指定します。</param>
        void Visit(SequenceNumberMetaEvent sequenceNumberMetaEvent);

        /// <summary>
        /// "テキスト"メタイベントを訪問します。
        /// </summary>
        /// <param name="textMetaEvent">"テキスト"メタイベントを表す<see cref="TextMetaEvent"/>を指定します。</param>
        void Visit(TextMetaEvent textMetaEvent);

        /// <summary>
        /// "著作権表示"メタイベントを訪問します。
        /// </summary>
        /// <param name="copyrightMetaEvent">"著作権表示"メタイベントを表す<see cref="CopyrightMetaEvent"/>を指定します。</param>
        void Visit(CopyrightMetaEvent copyrightMetaEvent);

        /// <summary>
        /// "トラック名"メタイベントを訪問します。
        /// </summary>
        /// <param name="trackNameMetaEvent">"トラック名"メタイベントを表す<see cref="TrackNameMetaEvent"/>を指定します。</param>
        void Visit(TrackNameMetaEvent trackNameMetaEvent);

        /// <summary>
        /// "楽器名"メタイベントを訪問します。
        /// </summary>
        /// <param name="instrumentalMetaEvent">"楽器名"メタイベントを表す<see cref="InstrumentalMetaEvent"/>を指定します。</param>
        void Visit(InstrumentalMetaEvent instrumentalMetaEvent);

        /// <summary>
        /// "歌詞"メタイベントを訪問します。
        /// </summary>
        /// <param name="lyricMetaEvent">"歌詞"メタイベントを表す<see cref="LyricMetaEvent"/>を指定します。</param>
        void Visit(LyricMetaEvent lyricMetaEvent);

        /// <summary>
        /// "マーカー"メタイベントを訪問します。
        /// </summary>
        /// <param name="markerMetaEvent">"マーカー"メタイベントを表す<see cref="MarkerMetaEvent"/>を指定します。</param>
        void Visit(MarkerMetaEvent markerMetaEvent);

        /// <summary>
        /// "キュー・ポイント"メタイベントを訪問します。
        /// </summary>
        /// <param name="cuePointMetaEvent">"キュー・ポイント"メタイベントを表す<see cref="CuePointMetaEvent"/>を指定します。</param>
        void Visit(CuePointMetaEvent cuePointMetaEvent);

        /// <summary>
        /// "MIDIチャネルのプレフィックス"メタイベントを訪問します。
        /// </summary>
        /// <param name="midiChannelPrefixMetaEvent">"MIDIチャネルのプレフィックス"メタイベントを表す<see cref="MidiChannelPrefixMetaEvent"/>を指定します。</param>
        void Visit(MidiChannelPrefixMetaEvent midiChannelPrefixMetaEvent);

        /// <summary>
        /// "トラック終端"メタイベントを訪問します。
        /// </summary>
        /// <param name="endOfTrackMetaEvent">"トラック終端"メタイベントを表す<see cref="EndOfTrackMetaEvent"/>を指定します。</param>
        void Visit(EndOfTrackMetaEvent endOfTrackMetaEvent);

        /// <summary>
        /// "テンポ変更"メタイベントを訪問します。
        /// </summary>
        /// <param name="setTempoMetaEvent">"テンポ変更"メタイベントを表す<see cref="SetTempoMetaEvent"/>を指定します。</param>
        void Visit(SetTempoMetaEvent setTempoMetaEvent);

        /// <summary>
        /// "拍子"メタイベントを訪問します。
        /// </summary>
        /// <param name="beatMetaEvent">"拍子"メタイベントを表す<see cref="BeatMetaEvent"/>を指定します。</param>
        void Visit(BeatMetaEvent beatMetaEvent);

        /// <summary>
        /// "調"メタイベントを訪問します。
        /// </summary>
        /// <param name="tonalityMetaEvent">"調"メタイベントを表す<see cref="TonalityMetaEvent"/>を指定します。</param>
        void Visit(TonalityMetaEvent tonalityMetaEvent);
    }
}
