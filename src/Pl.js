// The odds pages' script: the up/down links, the level and display choices, and the odds submit.

// Class id and caption of a TxtEditPl box's id; PlDs and PlZszl name their own.
function plClassOf(id) {
    return [mclassid, id];
}

// Puts the shown odds plus step into the caption's box.
function addition(caption, step) {
    var shown = parseFloat(document.getElementById('Lab' + caption).innerHTML);
    document.getElementById('TxtEditPl' + caption).value = Math.round((shown + step) * 1000) / 1000;
}

// Reloads the page with one query value changed.
function plReload(name, value) {
    var params = new URLSearchParams(location.search);
    params.set(name, value);
    location.search = params.toString();
}

// Writes every non-empty TxtEditPl box into WagerTxt as "classId@caption$value;...#".
function plCollect() {
    var groups = {}, order = [], text = '';
    var boxes = document.getElementsByTagName('input');
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].id.indexOf('TxtEditPl') != 0 || boxes[i].value == '') continue;
        var item = plClassOf(boxes[i].id.substring(9));
        if (!(item[0] in groups)) {
            groups[item[0]] = '';
            order.push(item[0]);
        }
        groups[item[0]] += item[1] + '$' + boxes[i].value + ';';
    }
    for (var j = 0; j < order.length; j++) text += order[j] + '@' + groups[order[j]] + '#';
    document.getElementById('WagerTxt').value = text;
}

window.addEventListener('load', function () {
    var params = new URLSearchParams(location.search);
    ['ltype', 'pct'].forEach(function (name) {
        var select = document.getElementById(name);
        if (select && params.get(name)) select.value = params.get(name);
    });
    document.forms[0].addEventListener('submit', plCollect);
});
