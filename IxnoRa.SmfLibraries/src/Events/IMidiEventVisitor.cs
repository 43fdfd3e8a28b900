using IxnoRa.SmfLibraries.Events.MidiEvents;

namespace IxnoRa.SmfLibraries.Events
{
    /// <summary>
    /// MIDIイベントを訪問する訪問者が実装する必要があるメソッドを定義します。
    /// </summary>
    public interface IMidiEventVisitor
    {
        /// <summary>
        /// ノートオフイベントを訪問します。
        /// </summary>
        /// <param name="noteOffEvent">ノートオフイベントを表す<see cref="NoteOffEvent"/></param>
        void Visit(NoteOffEvent noteOffEvent);

        /// <summary>
        /// ノートオンイベントを訪問します。
        /// </summary>
        /// <param name="noteOnEvent">ノートオンイベントを表す<see cref="NoteOnEvent"/></param>
        void Visit(NoteOnEvent noteOnEvent);

        /// <summary>
        /// ポリフォニック・キー・プレッシャーイベントを訪問します。
        /// </summary>
        /// <param name="polyphonicKeyPressureEvent"><see cref="PolyphonicKeyPressureEvent"/>を指定します。</param>
        void Visit(PolyphonicKeyPressureEvent polyphonicKeyPressureEvent);

        /// <summary>
        /// コントロール・チェンジイベントを訪問します。
        /// </summary>
        /// <param name="controlChangeEvent">コントロール・チェンジイベントを表す<see cref="ControlChangeEvent"/></param>
        void Visit(ControlChangeEvent controlChangeEvent);

        /// <summary>
        /// チャネル・モード・メッセージイベントを訪問します。
        /// </summary>
        /// <param name="channelModeMessageEvent">チャネル・モード・メッセージイベントを表す<see cref="ChannelModeMessageEvent"/></param>
        void Visit(ChannelModeMessageEvent channelModeMessageEvent);

        /// <summary>
        /// プログラム・チェンジイベントを訪問します。
        /// </summary>
        /// <param name="programChangeEvent">プログラム・チェンジイベントを表す<see cref="ProgramChangeEvent"/></param>
        void Visit(ProgramChangeEvent programChangeEvent);

        /// <summary>
        /// チャネル・プレッシャーイベントを訪問します。
        /// </summary>
        /// <param name="channelPressureEvent">チャネル・プレッシャーイベントを表す<see cref="ChannelPressureEvent"/></param>
        void Visit(ChannelPressureEvent channelPressureEvent);

        /// <summary>
        /// ピッチ・ベンド・チェンジイベントを訪問します。
        /// </summary>
        /// <param name="pitchBendChangeEvent">ピッチ・ベンド・チェンジイベントを表す<see cref="PitchBendChangeEvent"/></param>
        void Visit(PitchBendChangeEvent pitchBendChangeEvent);
    }
}
